/*
 * Fixed strings shared by the base project: a company name and the settings and license file
 * names.
 */
namespace ApplicationBase
{
    internal static class CommonConstants
    {
        public const string CompanyName = "QuadeTia Inc";
        public const string ProductAppSettingsFileName = "AppSettings.json";
        public const string LicenseKeyFileName = "LicensedApp.lic";
    }
}

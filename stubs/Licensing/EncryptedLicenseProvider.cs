// Stand-in for the licence engine's EncryptedLicenseProvider (the real library cannot be had).
// It always refuses: no licence is ever found and no key is ever installed.
using System.ComponentModel;

namespace FrameworkExtensions.Licensing
{
    /// <summary>
    /// Licence provider stand-in that finds and installs no licence.
    /// </summary>
    public class EncryptedLicenseProvider
    {
        /// <param name="licenseParameters">The product's licence parameters XML.</param>
        public EncryptedLicenseProvider(string licenseParameters)
        {
        }

        /// <summary>
        /// Always null: no licence is found.
        /// </summary>
        public License GetLicense(string licenseParameters, string licenseKeyFilePath)
        {
            return null;
        }

        /// <summary>
        /// Always null: the key is refused and no file is written.
        /// </summary>
        public License InstallLicense(string licenseKeyFilePath, string licenseKey)
        {
            return null;
        }
    }
}

using FrameworkExtensions;

namespace ApplicationBase
{
    public class LightAssemblyInfo
    {
        public string AssemblyName { get; set; }
        /// <summary>
        /// The file version is read once, on first access, so AssemblyLocation must be set before
        /// then.
        /// </summary>
        public string ProductVersion
        {
            get
            {
                if (_assemblyVersion == null)
                {
                    var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(AssemblyLocation);
                    _assemblyVersion = fileVersionInfo.ProductVersion;
                }
                return _assemblyVersion;
            }
        }

        private string _assemblyVersion;

        public string AssemblyLocation { get; set; }

        /// <summary>
        /// Cached after the first call, so a later change to the product version is not reflected.
        /// </summary>
        public string FriendlyVersionString => _friendlyVersionString ?? (_friendlyVersionString = CommonUtils.GetFriendlyDisplayVersionString(ProductVersion));
        private string _friendlyVersionString;

        public string GeneratePackUri(string resourceFileName)
        {
            // Builds a WPF pack URI for a resource compiled into the named assembly.
            return $"pack://application:,,,/{AssemblyName};component/{resourceFileName}";
        }
    }
}

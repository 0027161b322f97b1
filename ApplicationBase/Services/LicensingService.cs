using System;
using System.ComponentModel;
using System.IO;
using ApplicationBase.Models;
using FrameworkExtensions.Licensing;

namespace ApplicationBase.Services {
    public static class LicensingService {
        /// <summary>
        /// Gets the license key from the saved file
        /// </summary>
        /// <param name="licenseParameter">The license parameter.</param>
        /// <param name="licenseKeyFilePath">The license key file path.</param>
        /// <returns></returns>
        public static string GetInstalledLicenseKey(string licenseParameter, string licenseKeyFilePath) {
            string installedLicenseKey = null;
            try {
                var provider = new EncryptedLicenseProvider(licenseParameter);
                var license = (License)provider.GetLicense(licenseParameter, licenseKeyFilePath);
                installedLicenseKey = license.LicenseKey.Trim();
            }
            catch {
                //ignored
            }

            return installedLicenseKey;
        }
        /// <summary>
        /// Checks whether a valid license key file is installed.
        /// </summary>
        /// <param name="licenseParameters">The license parameters.</param>
        /// <param name="licenseKeyFilePath"> </param>
        /// <returns></returns>
        public static bool IsValidLicenseKeyInstalled(string licenseParameters, string licenseKeyFilePath) {
            if (!File.Exists(licenseKeyFilePath)) {
                return false;
            }

            var licenseProvider = new EncryptedLicenseProvider(licenseParameters);
            var license = licenseProvider.GetLicense(licenseParameters, licenseKeyFilePath);

            return license != null;
        }
        /// <summary>
        /// Validates and Installs a given key in regular format. This replaces any old installed valid license key.
        /// </summary>
        /// <param name="licenseParameters">The license parameters.</param>
        /// <param name="licenseKey">The license key.</param>
        /// <param name="licenseKeyFilePath"> </param>
        /// <returns>yes if successfully installed</returns>
        public static bool InstallLicenseKey(string licenseParameters, string licenseKey,
            string licenseKeyFilePath) {
            var licenseProvider = new EncryptedLicenseProvider(licenseParameters);
            var license = licenseProvider.InstallLicense(licenseKeyFilePath, licenseKey);

            return license != null;
        }
    }
}

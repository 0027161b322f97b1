/*
 * Builds per-product data paths under the user's local application data folder, and reads and
 * writes the product's JSON settings file there. The layout is a fixed company folder, then a
 * product-key folder holding LicensedApp.lic and AppSettings.json. PrepareProductFolder must
 * create those folders first, because SaveAppSettings never creates them. Each method swallows
 * file errors: saving then does nothing and loading falls back to defaults.
 */
using System;
using System.IO;
using System.Web.Script.Serialization;
using ApplicationBase.Models;
using FrameworkExtensions;

namespace ApplicationBase.Services {
    public static class ProductService {
        private static readonly string _theAppDataFolderPath;

        /// <summary>
        /// The local application data path is resolved once for the process in the static
        /// constructor.
        /// </summary>
        static ProductService() {
            _theAppDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        public static string GetLicenseKeyFilePath(string productKey) {
            // Paths are joined by string concatenation with backslashes, not Path.Combine.
            return GetProductDataFolderPath(productKey) + "\\LicensedApp.lic";
        }

        private static string companyDataFolderPath => _theAppDataFolderPath + "\\QuadeTia Inc";


        public static string GetProductDataFolderPath(string productKey) {
            return companyDataFolderPath + "\\" + productKey;
        }

        private static string getProductAppSettingsFilePath(string productKey) {
            return GetProductDataFolderPath(productKey) + "\\AppSettings.json";
        }


        public static void PrepareProductFolder(string productKey) {
            try {
                // Folders are created only when the base folder exists and is writable; otherwise
                // the method silently does nothing.
                if (Directory.Exists(_theAppDataFolderPath)) {
                    if (CommonUtils.HasWriteAccessToFolder(_theAppDataFolderPath)) {
                        if (!Directory.Exists(companyDataFolderPath)) {
                            Directory.CreateDirectory(companyDataFolderPath);
                        }

                        if (!Directory.Exists(GetProductDataFolderPath(productKey))) {
                            Directory.CreateDirectory(GetProductDataFolderPath(productKey));
                        }
                    }
                }
            }
            catch {
                //ignored
            }
        }


        public static void SaveAppSettings(ProductUserSettingData data, string productKey) {
            try {
                string settingsFilePath = getProductAppSettingsFilePath(productKey);
                // Writing needs a writable base folder and existing company and product folders.
                bool hasWriteAccessToCompanyDataFolder = CommonUtils.HasWriteAccessToFolder(_theAppDataFolderPath) && Directory.Exists(companyDataFolderPath);
                bool appDataProductSettingFolderExists = Directory.Exists(Path.GetDirectoryName(settingsFilePath));
                if (hasWriteAccessToCompanyDataFolder && appDataProductSettingFolderExists) {
                    var serializer = new JavaScriptSerializer();
                    string content = serializer.Serialize(data);
                    File.WriteAllText(settingsFilePath, content);
                }
            }
            catch {
                // ignored
            }
        }


        public static ProductUserSettingData LoadAppSettings(string productKey) {
            try {
                string settingsFilePath = getProductAppSettingsFilePath(productKey);
                if (!File.Exists(settingsFilePath)) {
                    // A missing file gives defaults: automatic update checks on and a last check
                    // time of DateTime.MinValue, that is, never checked.
                    return new ProductUserSettingData {
                        CheckForUpdateAutomatically = true,
                        LastTimeCheckedUpdateAutomatically = DateTime.MinValue
                    };
                }

                var serializer = new JavaScriptSerializer();
                string fileContent = File.ReadAllText(settingsFilePath);
                var obj = serializer.Deserialize<ProductUserSettingData>(fileContent);
                return obj;
            }
            catch {
                // Any read or parse error returns the same defaults as a missing file.
                return new ProductUserSettingData {
                    CheckForUpdateAutomatically = true,
                    LastTimeCheckedUpdateAutomatically = DateTime.MinValue
                };
            }
        }
    }
}

/*
 * Each test calls ApplicationBase directly, with no window or dispatcher. The licence test works
 * on a temporary key file that is deleted in a finally block. The trial test backdates a start
 * date against an 8-day trial. The settings test saves to and reloads from a product folder with a
 * random key, then removes that folder. The remaining tests feed fixed inputs to static helpers or
 * to the number converter view model and compare the exact strings that come back.
 */
using System;
using System.IO;
using ApplicationBase;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.Tools;
using Xunit;

namespace QuadeTia.Explorer8051.Tests
{
    /// <summary>
    /// The parts of ApplicationBase that run without WPF: licence and trial checks, app settings,
    /// window titles, the business resources and the Number Converter view model.
    /// </summary>
    public class ApplicationBaseTests
    {
        /// <summary>
        /// All three LicensingService calls get these same parameters, so the result depends only
        /// on the key and the key file.
        /// </summary>
        private const string LicenseParameters = "<LicenseParameters />";
        /// <summary>
        /// Used first as the key to install and then as the raw contents of the key file.
        /// </summary>
        private const string Key = "ABCDE-FGHIJ-KLMNO-PQRST";

        #region Licensing and trial

        [Fact]
        public void LicenceCheckRefusesAKeyAndAKeyFileOnDisk()
        {
            // GetTempFileName creates an empty file, so the path exists before the install is
            // tried.
            var path = Path.GetTempFileName();
            try
            {
                Assert.False(LicensingService.InstallLicenseKey(LicenseParameters, Key, path));
                // Writing the key straight to disk checks that a key file being present is still
                // not enough to count as installed.
                File.WriteAllText(path, Key);
                Assert.False(LicensingService.IsValidLicenseKeyInstalled(LicenseParameters, path));
                // No licence must come back as null, not as an empty string.
                Assert.Null(LicensingService.GetInstalledLicenseKey(LicenseParameters, path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(7, false)]
        [InlineData(9, true)]
        public void TrialExpiresOnlyAfterItsDays(int daysInUse, bool expired)
        {
            // The trial starts daysInUse days ago and lasts 8 days. 0 gives 8 days left, 7 gives 1
            // left and not expired, 9 gives -1 left and expired, so days left can go negative.
            var trial = new TrialPeriodInfo(DateTime.Now.AddDays(-daysInUse), 8);
            Assert.Equal(expired, trial.IsTrialExpired);
            Assert.Equal(8 - daysInUse, trial.TrialDaysLeft);
        }

        #endregion

        #region Services

        [Fact]
        public void AppSettingsSaveAndLoadBack()
        {
            // A random key gives each run its own settings folder.
            var productKey = "Tests" + Guid.NewGuid().ToString("N");
            // The LocalApplicationData folder is made sure to exist before the product folder is
            // prepared inside it.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            ProductService.PrepareProductFolder(productKey);
            try
            {
                var firstRun = DateTime.Now.AddDays(-2);
                ProductService.SaveAppSettings(new ProductUserSettingData
                {
                    LastBrowsedFolderPath = "hexfiles",
                    ImageExportFilterIndex = 2,
                    FirstRunTimeStamp = firstRun
                }, productKey);

                var loaded = ProductService.LoadAppSettings(productKey);
                Assert.Equal("hexfiles", loaded.LastBrowsedFolderPath);
                Assert.Equal(2, loaded.ImageExportFilterIndex);
                // This flag is never set before saving, so it must load back as false.
                Assert.False(loaded.CheckForUpdateAutomatically);
                // Compared as UTC text to the whole second, so lost fractions of a second or a
                // changed DateTimeKind don't fail the check.
                Assert.Equal(firstRun.ToUniversalTime().ToString("s"), loaded.FirstRunTimeStamp?.ToUniversalTime().ToString("s"));
            }
            finally
            {
                Directory.Delete(ProductService.GetProductDataFolderPath(productKey), true);
            }
        }

        /// <summary>
        /// The title is the operation text, the file name without directory or extension, a dash
        /// and the app name. With None the operation text is empty, which leaves the leading space.
        /// </summary>
        [Theory]
        [InlineData(FileOperationType.None, " prog - Base")]
        [InlineData(FileOperationType.Loading, "Loading... prog - Base")]
        [InlineData(FileOperationType.Loaded, "Loaded prog - Base")]
        [InlineData(FileOperationType.Saving, "Saving... prog - Base")]
        [InlineData(FileOperationType.Saved, "Saved prog - Base")]
        public void WindowTitleShowsFileAndOperation(FileOperationType operation, string expected)
        {
            Assert.Equal(expected, MiscService.GetWindowTitle(Path.Combine("dir", "prog.hex"), "Base", operation));
            Assert.Equal("Base", MiscService.GetWindowTitle(null, "Base", FileOperationType.None));
        }

        #endregion

        #region Business resources

        [Fact]
        public void ProductRowIsReadFromBusinessResources()
        {
            var info = new ProductMetaInfo(ProductKeys.HexExplorer8051);
            Assert.Equal("8051 Hex Explorer", info.ProductName);
            foreach (var url in new[] { info.ProductPageUrl, info.ProductPurchaseUrl, info.ProductVideoTutorialPageUrl,
                         info.ProductDocumentationPageUrl, info.ProductEULAPageUrl, BusinessResourceFactory.AppComponentDocUrls["Disassembler"] })
            {
                // Each link, including the Disassembler documentation link, must begin with the
                // main website URL plus a slash.
                Assert.StartsWith(BusinessResourceFactory.MainWebsiteUrl + "/", url);
            }
            Assert.Equal("QuadeTia Inc", BusinessResourceFactory.CompanyName);
        }

        #endregion

        #region Number Converter

        [Fact]
        public void NumberConverterKeepsTheThreeBasesInStep()
        {
            // Setting one base recomputes the other two: decimal 10 gives binary 1010 and hex A.
            var vm = new NumberConverterViewModel { DecimalValue = "10" };
            Assert.Equal(("1010", "A"), (vm.BinaryValue, vm.HexDecimalValue));
            vm.BinaryValue = "11111111";
            Assert.Equal(("255", "FF"), (vm.DecimalValue, vm.HexDecimalValue));
            // Lowercase hex is accepted, and binary comes back without leading zeros (11111, not
            // 00011111).
            vm.HexDecimalValue = "1f";
            Assert.Equal(("31", "11111"), (vm.DecimalValue, vm.BinaryValue));
        }

        [Fact]
        public void NumberConverterReportsABadEntry()
        {
            // The initializer sets decimal to 12 first, then the binary entry 102, which holds a
            // 2. That entry raises the error message and leaves decimal at 12.
            var vm = new NumberConverterViewModel { DecimalValue = "12", BinaryValue = "102" };
            Assert.StartsWith("Error converting Binary value", vm.StatusMessage);
            Assert.Equal("12", vm.DecimalValue);
        }

        #endregion
    }
}

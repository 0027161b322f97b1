/*
 * Configures the application on top of the shared QuadeTiaApplication base: the startup window
 * hosts the main disassembler component, and the product metadata and logo are supplied to the
 * base through overrides. The metadata object is built on first access and cached in a static
 * field, so every later read returns the same instance.
 */
using ApplicationBase;
using ApplicationBase.Models;
using ApplicationBase.Views;
using Disassembler.AppComponent.Views;
using Disassembler.Logo;
using System.Reflection;
using System.Windows.Controls;
namespace Disassembler
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : QuadeTiaApplication
    {
        #region
        /// <summary>
        /// Identifier passed to ProductMetaInfo, which ties the licensing data below to this
        /// product.
        /// </summary>
        private const string ThisProductKey = "8051hexExplorer";
        /// <summary>
        /// The same file path goes to both the window and the hosted component, so each gets the
        /// file requested at launch.
        /// </summary>
        protected override IApplicationBaseWindow GetStartupWindow(string filePathToOpen)
        {
            ApplicationBaseWindow mainWindow = new ApplicationBaseWindow(filePathToOpen);
            // WPF sizes are device-independent units, so the window cannot be shrunk below 850 by
            // 570 of them.
            mainWindow.MinWidth = 850.0;
            mainWindow.MinHeight = 570.0;
            mainWindow.SetAppComponent(new ucMainComponent(), filePathToOpen);
            return mainWindow;
        }

        static ProductMetaInfo _productMetaInfo;
        public override ProductMetaInfo ProductInfo
        {
            get
            {
                // Lazy creation: the first read builds the object; later reads skip this block and
                // reuse it.
                if (_productMetaInfo is null)
                {
                    _productMetaInfo = new ProductMetaInfo(ThisProductKey)
                    {
                        IsFree = false,
                        EvaluationDays = 8,
                        LicenseParameters = @"<LicenseParameters><RSAKeyValue><Modulus>YOUR_RSA_MODULUS</Modulus><Exponent>YOUR_RSA_EXPONENT</Exponent></RSAKeyValue><DesignSignature>YOUR_DESIGN_SIGNATURE</DesignSignature><RuntimeSignature>YOUR_RUNTIME_SIGNATURE</RuntimeSignature><KeyStrength>7</KeyStrength></LicenseParameters>",
                        ProductDescription = "This program is written targeting INTEL's 8051 family 8 bit Micro-controllers which can access at most 64KB of code memory. So, this software is limited to only '16 bit address' data records. For the time being, this program is not good for Extended Segment Address Record or Extended Linear Address Record."
                    };
                }
                return _productMetaInfo;
            }
        }

        /// <summary>
        /// Evaluated in this assembly, so the base class gets the disassembler assembly instead of
        /// its own.
        /// </summary>
        protected override Assembly GetExecutingAssembly() => Assembly.GetExecutingAssembly();

        public override ContentControl GetLogoWithText() => new icProductLogo();
        #endregion
    }
}

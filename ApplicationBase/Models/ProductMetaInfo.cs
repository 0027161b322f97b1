/*
 * Describes one product by finding its key in the shared resource table and copying its name and
 * page links; an empty key yields a generic default name instead.
 */
using System;
using System.Linq;

namespace ApplicationBase.Models
{
    public class ProductMetaInfo
    {
        public ProductMetaInfo(string productKey)
        {
            // With a null or empty key only ProductName is set; ProductKey and every link stay
            // null.
            if (String.IsNullOrEmpty(productKey))
            {
                this.ProductName = "QuadeTia Decision Analysis Application";
                return;
            }
            // Single throws when the table has no row or several rows for this key, so a key
            // passed here must appear exactly once.
            var productResourceInfo = BusinessResourceFactory.ProductResourcesTable.Single(x => x.ProductKey == productKey);
            this.ProductKey = productKey;
            this.ProductName = productResourceInfo.ProductName;
            this.ProductPageUrl = productResourceInfo.ProductPageUrl;
            this.ProductVideoTutorialPageUrl = productResourceInfo.ProductVideoTutorialUrl;
            this.ProductPurchaseUrl = productResourceInfo.PurchasePageUrl;
            this.ProductEULAPageUrl = productResourceInfo.EULAUrl;
            this.ProductDocumentationPageUrl = productResourceInfo.ProductDocumentationUrl;
        }

        public string ProductKey { get; }
        public string ProductName { get; }

        /// <summary>
        /// The constructor fills none of these settable members; callers assign them afterwards.
        /// </summary>
        public string ProductDescription { get; set; }
        public bool IsFree { get; set; }

        public string LicenseParameters { get; set; }

        public int EvaluationDays { get; set; }

        public string ProductPageUrl { get; }
        public string ProductPurchaseUrl { get; }


        public string ProductVideoTutorialPageUrl { get; }


        public string ProductDocumentationPageUrl { get; }


        public string ProductEULAPageUrl { get; }
    }
}

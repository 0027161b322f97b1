/*
 * One row of the product resource table: key, name, page links, and an advertising tooltip and
 * button image; ProductMetaInfo copies the name and links for a given key.
 */
namespace ApplicationBase.Models
{
    public class ProductResourceInfo
    {
        public string ProductKey { get; set; }
        public string ProductName { get; set; }
        public string ProductPageUrl { get; set; }
        public string PurchasePageUrl { get; set; }

        public string ProductVideoTutorialUrl { get; set; }

        public string EULAUrl { get; set; }

        public string AdvertisementTooltip { get; set; }

        public string AdvertisementButtonImageUri { get; set; }

        public string ProductDocumentationUrl { get; set; }

    }
}

/*
 * Parses the embedded BusinessResources XML string once, in the static constructor, into read-only
 * static properties: a company name, four required URLs, a list of per-product link records and a
 * map from component name to URL. The values do not change for the life of the process after the
 * first access to any member. If a required URL element is missing, the exception is thrown during
 * type initialization. Callers then see a TypeInitializationException, and the type stays unusable
 * for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ApplicationBase.Models;
using ApplicationBase;
using ApplicationBase.Properties;

namespace ApplicationBase
{
    public static class BusinessResourceFactory
    {
        public static string MainWebsiteUrl { get; }

        public static string OnlineHelpDeskUrl { get; }

        public static string ContactUsUrl { get; }
        public static string MyAccountUrl { get; }
        public static string CompanyName { get; }
        public static IList<ProductResourceInfo> ProductResourcesTable { get; }



        /// <summary>
        /// Keyed by each AppComponent's name attribute. A repeated name makes ToDictionary throw
        /// during type initialization. A node lacking a name or Url attribute throws a
        /// NullReferenceException, because the indexer result is dereferenced without a null check.
        /// </summary>
        public static Dictionary<string, string> AppComponentDocUrls { get; }

        /// <summary>
        /// Looks up /Business/urlElementName from the root and returns its Url attribute; for
        /// example, "ContactUsUrl" reads the Url attribute of /Business/ContactUsUrl. If the
        /// element is present but has no Url attribute, the indexer returns null and the .Value
        /// access throws.
        /// </summary>
        private static string readUrlValue(XmlNode theDoc, string urlElementName)
        {
            var urlNode = theDoc.SelectSingleNode($"/Business/{urlElementName}");
            if (urlNode == null)
            {
                throw new Exception($"The {urlElementName} is not found in Url Resources");
            }

            if (urlNode.Attributes == null)
            {
                throw new Exception($"The {urlElementName} element has no attribute");
            }

            return urlNode.Attributes["Url"].Value;
        }

        static BusinessResourceFactory()
        { 
            // With a null XmlResolver, no external resources referenced by the document are
            // fetched while the resource string is parsed.
            var theDoc = new XmlDocument { XmlResolver = null };
            theDoc.LoadXml(Resources.BusinessResources);

            // Uses a descendant search (//), unlike the URL lookups, so CompanyName may sit
            // anywhere in the document. A missing element leaves CompanyName null instead of
            // throwing.
            CompanyName = theDoc.SelectSingleNode("//CompanyName")?.InnerText;
            MainWebsiteUrl = readUrlValue(theDoc, "MainWebsiteUrl");
            OnlineHelpDeskUrl = readUrlValue(theDoc, "OnlineHelpDeskUrl");
            ContactUsUrl = readUrlValue(theDoc, "ContactUsUrl");
            MyAccountUrl = readUrlValue(theDoc, "MyAccountUrl");

            var productResourceInfoList = new List<ProductResourceInfo>();
            // Nodes without attributes are skipped. Each missing attribute leaves its property
            // null, so an entry may be only partly filled.
            var productNode = theDoc.SelectNodes("/Business/ProductPages/Product");
            if (productNode != null)
                productResourceInfoList.AddRange(from XmlNode aNode in productNode
                    where aNode?.Attributes != null
                    select new ProductResourceInfo()
                    {
                        ProductKey = aNode.Attributes["productKey"]?.Value,
                        ProductName = aNode.Attributes["productName"]?.Value,
                        ProductPageUrl = aNode.Attributes["productUrl"]?.Value,
                        PurchasePageUrl = aNode.Attributes["purchaseUrl"]?.Value,
                        ProductVideoTutorialUrl = aNode.Attributes["videoTutorialsUrl"]?.Value,
                        ProductDocumentationUrl = aNode.Attributes["documentationUrl"]?.Value,
                        EULAUrl = aNode.Attributes["eulaUrl"]?.Value,
                        AdvertisementTooltip = aNode.Attributes["advertisementTooltip"]?.Value,
                        AdvertisementButtonImageUri = aNode.Attributes["advertisementButtonImageUri"]?.Value
                    });
            
            var appComponentDocUrlNode = theDoc.SelectNodes("/Business/AppComponentDocUrls/AppComponent");
            if (appComponentDocUrlNode != null)
                AppComponentDocUrls = (from XmlNode aNode in appComponentDocUrlNode
                    where aNode?.Attributes != null
                    select aNode).ToDictionary(x => x.Attributes?["name"].Value,
                    y => y.Attributes?["Url"].Value);

            // The list is empty, not null, when there are no Product nodes.
            ProductResourcesTable = productResourceInfoList;
        }
    }
}

/*
 * Holds one product's advertising data, with the image as a Base64 string. Next to it sits a WPF
 * UserControl property, which holds a UI object, not text.
 */
using System.Windows.Controls;

namespace ApplicationBase.WebCommunicator.ProxyModels
{
    public class ProductAdvertisement
    {
        public string ProductKey { get; set; }         
        public string Title { get; set; }
        public string Motto { get; set; }
        public string MetaDescription { get; set; }        
        public string DisplayImageBase64 { get; set; }
        public UserControl DisplayImageUserControl { get; set; }
        public string ProductUrl { get; set; }
        public string ProductDownloadPublicUrl { get; set; }        
        public string MainAdvertisementVideoUrl { get; set; }
    }
}

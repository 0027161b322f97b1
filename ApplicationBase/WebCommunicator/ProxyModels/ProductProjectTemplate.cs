/*
 * Defines request and response shapes for project templates. The full record carries TemplateJson
 * and the class name given with it. The listing view model has the same fields minus TemplateJson.
 * The two bags pair a search keyword or a new template with the environment snapshot.
 */
namespace ApplicationBase.WebCommunicator.ProxyModels
{
    public class ProductProjectTemplateForPublic
    {
        public long ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string TagCsv { get; set; }
        
        /// <summary>
        /// Filled from the JSON text and the class name passed at submission.
        /// </summary>
        public string TemplateJson { get; set; }
        public string TemplateJsonClassName { get; set; }

        public int VoteCount { get; set; }

        public string ImageBase64 { get; set; }

    }

    public class ProductProjectTemplateInquiryBag
    {
        public UserCollectedDataBag CollectedInfo { get; set; }
        /// <summary>
        /// Posted as the body of a search request, together with the snapshot whose key forms the
        /// path.
        /// </summary>
        public string SearchKeyWord { get; set; }
    }

    public class ProductProjectTemplatePublicViewModel
    {
        public long ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string TagCsv { get; set; }
        
        public string TemplateJsonClassName { get; set; }

        public int VoteCount { get; set; }
        public string ImageBase64 { get; set; }
    }

    public class ProductProjectTemplateSubmissionBag
    {        
        /// <summary>
        /// Carries the template fields, while CollectedInfo supplies the product key for the
        /// submission path.
        /// </summary>
        public NewProductProjectTemplate TemplateInfo { get; set; }
        public UserCollectedDataBag CollectedInfo { get; set; }
    }
}

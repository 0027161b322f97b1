/*
 * Payload for a template being submitted. Tags and supported product keys are carried as
 * comma-separated strings, not arrays.
 */
namespace ApplicationBase.WebCommunicator.ProxyModels
{
    public class NewProductProjectTemplate
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string TemplateJson { get; set; }
        public string TagsCsv { get; set; }
        public string SupportedProductKeysCsv { get; set; }
        public string TemplateJsonClassName { get; set; }
    }
}

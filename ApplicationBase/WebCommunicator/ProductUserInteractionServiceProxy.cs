/*
 * Maps each service operation onto a relative REST path under the configured base URL and sends it
 * through a WebApiClient given the JSON media type. Submissions, searches, votes and update checks
 * POST their bag. Template and tag retrieval use GET. Each path embeds the product key, taken from
 * the bag's collected info or from an argument. A bag with null CollectedInfo therefore throws
 * before any request is made. Every call creates its own WebApiClient and returns its task
 * directly.
 */
using System.Threading.Tasks;
using ApplicationBase.WebCommunicator.ProxyModels;
using FrameworkExtensions;

namespace ApplicationBase.WebCommunicator
{
    internal class ProductUserInteractionServiceProxy
    {
        public ProductUserInteractionServiceProxy()
        {
            // The base URL is resolved once per proxy instance, so a changed environment variable
            // affects only proxies created afterwards.
            _serviceUrl = ContractEndPointAddresses.GetEndPointAddressFromContract();
        }

        private readonly string _serviceUrl;
        private const string MediaType = "application/json";

        public Task<UpdateCheckInfo> CheckForUpdateAsync(UserCollectedDataBag collectedDataBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            // This method and GetSampleProjectTemplateAsync receive the collected-data bag itself,
            // so the key is read directly. Key "P1" gives "Products/P1/ProductVersion/Check".
            var url = $"Products/{collectedDataBag.ProductKey}/ProductVersion/Check";

            return webApiClient.PostAsync<UserCollectedDataBag, UpdateCheckInfo>(url, collectedDataBag);
        }

        public Task<string> SubmitFeedbackAsync(UserFeedbackBag feedbackBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            var url = $"Products/{feedbackBag.CollectedInfo.ProductKey}/Feedbacks";

            return webApiClient.PostAsync<UserFeedbackBag, string>(url, feedbackBag);
        }

        public Task<string> ReportErrorAsync(UserErrorReportBag errorBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            var url = $"Products/{errorBag.CollectedInfo.ProductKey}/Exceptions";

            return webApiClient.PostAsync<UserErrorReportBag, string>(url, errorBag);
        }

        public Task<string> SubmitReviewAsync(ProductReviewBag reviewBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            var url = $"Products/{reviewBag.CollectedInfo.ProductKey}/Reviews";

            return webApiClient.PostAsync<ProductReviewBag, string>(url, reviewBag);
        }

        public Task<ProductProjectTemplatePublicViewModel[]> SearchProductProjectTemplateAsync(
            ProductProjectTemplateInquiryBag inquiryBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            var url = $"Products/{inquiryBag.CollectedInfo.ProductKey}/ProjectTemplates/Search";
            
            return webApiClient.PostAsync<ProductProjectTemplateInquiryBag, ProductProjectTemplatePublicViewModel[]>(url, inquiryBag);
        }

        public Task<ProductProjectTemplatePublicViewModel[]> GetSampleProjectTemplateAsync(UserCollectedDataBag collectedInfo)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            var url = $"Products/{collectedInfo.ProductKey}/ProjectTemplates/Samples";

            return webApiClient.PostAsync<UserCollectedDataBag, ProductProjectTemplatePublicViewModel[]>(url, collectedInfo);
        }

        public Task<ProductProjectTemplateForPublic> RetrieveProjectTemplateAsync(string productKey, long projectTemplateId)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            // Key "P1" and id 42 give "Products/P1/ProjectTemplates/42".
            var url = string.Format("Products/{0}/ProjectTemplates/{1}", productKey, projectTemplateId);

            return webApiClient.GetAsync<ProductProjectTemplateForPublic>(url);
        }

        public Task<string[]> RetrieveProjectTemplateTagsAsync(string productKey)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);

            var url = $"Products/{productKey}/ProjectTemplates/Tags";

            // A GET with no body; the response is read as an array of strings.
            return webApiClient.GetAsync<string[]>(url);
        }

        public Task<string> SubmitVoteOnProductProjectTemplateAsync(ProductProjectTemplateVoteBag voteBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);
            
            // The template id travels in the posted body, not in the path as it does for
            // retrieval.
            var url = $"Products/{voteBag.CollectedInfo.ProductKey}/ProjectTemplates/Vote";

            return webApiClient.PostAsync<ProductProjectTemplateVoteBag, string>(url, voteBag);
        }

        public Task<string> SubmitProductProjectTemplateAsync(ProductProjectTemplateSubmissionBag submissionBag)
        {
            var webApiClient = new WebApiClient(_serviceUrl, MediaType);
            var url = $"Products/{submissionBag.CollectedInfo.ProductKey}/ProjectTemplates/Submit";
            return webApiClient.PostAsync<ProductProjectTemplateSubmissionBag, string>(url, submissionBag);
        }
    }
}

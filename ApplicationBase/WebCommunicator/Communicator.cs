/*
 * Each public method wraps user input in a request bag, adds a snapshot of the machine environment
 * tagged with an event label, and returns the proxy's task without awaiting it. The product key
 * and version given at construction are stamped on every snapshot. The proxy uses that key in its
 * request paths. Errors from the request itself surface through the returned task, not at the
 * call.
 */
using System.Threading.Tasks;
using ApplicationBase.WebCommunicator.ProxyModels;

namespace ApplicationBase.WebCommunicator
{
    public class Communicator
    {
        private readonly string _productKey;
        private readonly string _productVersion;
        private readonly ProductUserInteractionServiceProxy _proxy;

        public Communicator(string productKey, string productVersion)
        {
            _productKey = productKey;
            _productVersion = productVersion;
            _proxy = new ProductUserInteractionServiceProxy();
        }

        /// <summary>
        /// Collects the environment afresh on every call, so each request reflects the current
        /// screens and memory. Only part of UserEnvironmentInfo is copied: UserDomainName,
        /// OSServicePack and ErrorMessage are not sent. When collection failed, the fields the
        /// fallback record leaves unset go out as defaults.
        /// </summary>
        private UserCollectedDataBag getUserDataBag(string collectionEvent)
        {
            var userEnvInfo = Helpers.GetUserMachineEnvInfo();
            return new UserCollectedDataBag
            {
                CollectionEvent = collectionEvent,
                InstalledRAM = userEnvInfo.InstalledRAM,
                MachineName = userEnvInfo.MachineName,
                MonitorSize = userEnvInfo.MonitorSize,
                NumberOfMonitor = userEnvInfo.NumberOfMonitors,
                NumberOfProcessors = userEnvInfo.NumberOfProcessor,
                OSBit = userEnvInfo.OSBits,
                OSName = userEnvInfo.OSName,
                OSUserName = userEnvInfo.OSUserName,
                OSVersion = userEnvInfo.OSVersion,
                ProcessorBit = userEnvInfo.ProcessorBits,
                ProcessorIdentifier = userEnvInfo.ProcessorIdentifier,
                ProcessorSpeed = userEnvInfo.ProcessorSpeed,
                ProductKey = _productKey,
                ProductVersion = _productVersion,
                ScreenResolution = userEnvInfo.ScreenResolution,
                ScreenWorkingArea = userEnvInfo.ScreenWorkingArea
            };
        }

        /// <summary>
        /// Sends the exception and its chain of inner exceptions, flattened into one record each,
        /// with the user's name, email and reproduction steps.
        /// </summary>
        public Task<string> ReportErrorAsync(System.Exception exception, string name, string emailAddress,
            string stepsToReproduce)
        {
            var errorReport = new UserErrorReportBag
            {
                CollectedInfo = getUserDataBag("Error reporting"),
                Exceptions = Helpers.BuildSimpleErrorLogs(exception),
                StepsToReproduce = stepsToReproduce,
                UserProvidedName = name,
                UserProvidedEmailAddress = emailAddress
            };
            return _proxy.ReportErrorAsync(errorReport);
        }

        public Task<string> SubmitFeedbackAsync(string feedbackMessage, string name, string emailAddress)
        {
            var feedBackReport = new UserFeedbackBag
            {
                CollectedInfo = getUserDataBag("Submit Feedback"),
                FeedbackMessage = feedbackMessage,
                UserProvidedName = name,
                UserProvidedEmailAddress = emailAddress
            };
            return _proxy.SubmitFeedbackAsync(feedBackReport);
        }

        /// <summary>
        /// The review fields go directly on the bag, not in a nested template or message object.
        /// Only CollectedInfo carries the product key used in the path.
        /// </summary>
        public Task<string> SubmitProductReviewAsync(string reviewComment, string name, string organization, string position, string profileUrl)
        {
            var feedBackReport = new ProductReviewBag
            {
                CollectedInfo = getUserDataBag("Submit Product Review"),
                Name = name,
                Organization = organization,
                Position = position,
                PublicUrl = profileUrl,
                ReviewComment = reviewComment
            };
            return _proxy.SubmitReviewAsync(feedBackReport);
        }

        /// <summary>
        /// The keyword is sent as given. Null or empty values are not filtered here.
        /// </summary>
        public Task<ProductProjectTemplatePublicViewModel[]> SearchProductProjectTemplateAsync(string searchKeyword)
        {
            var searchInquiryBag = new ProductProjectTemplateInquiryBag()
            {
                SearchKeyWord = searchKeyword,
                CollectedInfo = getUserDataBag("Search Project Template")
            };
            return _proxy.SearchProductProjectTemplateAsync(searchInquiryBag);
        }

        public Task<ProductProjectTemplatePublicViewModel[]> GetSampleProductProjectTemplatesAsync()
        {
            var collectedInfo = getUserDataBag("Download Sample Project Templates");
            return _proxy.GetSampleProjectTemplateAsync(collectedInfo);
        }

        public Task<string> SubmitVoteOnTemplateAsync(long projectTemplateId)
        {
            var bag = new ProductProjectTemplateVoteBag()
            {
                CollectedInfo = getUserDataBag("Submit vote on product project template"),
                ProductProjectTemplateId = projectTemplateId
            };
            return _proxy.SubmitVoteOnProductProjectTemplateAsync(bag);
        }

        /// <summary>
        /// Unlike the posting methods, retrieval sends no environment data; only the product key
        /// and template id form the request.
        /// </summary>
        public Task<ProductProjectTemplateForPublic> RetrieveProjectTemplatesAsync(long projectTemplateId)
        {
            return _proxy.RetrieveProjectTemplateAsync(_productKey, projectTemplateId);            
        }

        public Task<string[]> RetrieveProjectTemplateTagsAsync()
        {
            return _proxy.RetrieveProjectTemplateTagsAsync(_productKey);            
        }

        public Task<string> SubmitProductProjectTemplateAsync(string title, string description, string projectTemplateJson,
            string jsonClassName, string[] tags)
        {
            // The class name is appended to the event label, giving for example "Submit Project
            // Template -> Foo". Tags become one comma-joined string, so "ui" and "chart" give
            // "ui,chart". A null tags array makes string.Join throw before any request. Only this
            // product's key is listed as supported.
            var submissionBag = new ProductProjectTemplateSubmissionBag
            {
                CollectedInfo = getUserDataBag("Submit Project Template -> " + jsonClassName),
                TemplateInfo = new NewProductProjectTemplate
                {
                    Description = description,
                    SupportedProductKeysCsv = _productKey,
                    TagsCsv = string.Join(",", tags),
                    TemplateJson = projectTemplateJson,
                    TemplateJsonClassName = jsonClassName,
                    Title = title
                }
            };
            return _proxy.SubmitProductProjectTemplateAsync(submissionBag);
        }

        /// <summary>
        /// The bag alone is the request. Its product key also builds the request path.
        /// </summary>
        public Task<UpdateCheckInfo> CheckForUpdateAsync()
        {
            var bag = getUserDataBag("Check for Update");
            return _proxy.CheckForUpdateAsync(bag);
        }
    }
}

/*
 * Plain data classes with public get/set properties and no logic, exchanged with the web service;
 * UpdateCheckInfo, for example, is the result of the update check. UserCollectedDataBag is the
 * shared machine and product snapshot that the vote, review, error report and feedback bags each
 * carry in CollectedInfo.
 */
using System.Collections.Generic;

namespace ApplicationBase.WebCommunicator.ProxyModels
{
    /// <summary>
    /// Pairs the collected snapshot with the id, a long, of the template being voted on.
    /// </summary>
    public class ProductProjectTemplateVoteBag
    {
        public UserCollectedDataBag CollectedInfo { get; set; }
        public long ProductProjectTemplateId { get; set; }
    }

    public class ProductReviewBag
    {
        public string Name { get; set; }

        public string Organization { get; set; }

        public string Position { get; set; }

        public string PublicUrl { get; set; }

        public string ReviewComment { get; set; }

        public UserCollectedDataBag CollectedInfo { get; set; }
    }

    /// <summary>
    /// Version notes carried in UpdateCheckInfo.NewVersionALMInfo: a description plus bug fix and
    /// feature lists as string arrays.
    /// </summary>
    public class ProductVersionALMInfo
    {
        public string Description { get; set; }

        public string[] BugFixes { get; set; }

        public string[] ImplementedFeatures { get; set; }
    }

    public class SimpleExceptionLogInfo
    {
        public string Message { get; set; }

        public string StackTrace { get; set; }

        public string ExceptionType { get; set; }

        public string ExceptionSource { get; set; }

        /// <summary>
        /// Instead of investing time, keep it simple and Serilizable.
        /// </summary>
        public Dictionary<string, string> AdditionalInfo { get; set; }
    }

    /// <summary>
    /// Read by CheckingForUpdateWindow, which tests ErrorOccuredInWebService first and displays
    /// Message on error. With no error, HasNewUpdate decides whether the whole object is handed
    /// back as the window's Result.
    /// </summary>
    public class UpdateCheckInfo
    {
        public bool HasNewUpdate { get; set; }

        public string NewVersion { get; set; }

        public ProductVersionALMInfo NewVersionALMInfo { get; set; }

        public string Message { get; set; }

        public string NewVersionDownloadPublicUrl { get; set; }

        public bool IsFullAndTrialSameFile { get; set; }

        public bool ErrorOccuredInWebService { get; set; }
    }

    /// <summary>
    /// ProcessorBit, OSBit, NumberOfMonitor and NumberOfProcessors are ints, while the processor
    /// speed, RAM and screen values are carried as strings.
    /// </summary>
    public class UserCollectedDataBag
    {
        public string CollectionEvent { get; set; }

        public string ProductKey { get; set; }

        public string ProductVersion { get; set; }

        public string MachineName { get; set; }

        public string OSUserName { get; set; }

        public string OSName { get; set; }

        public string OSVersion { get; set; }

        public int ProcessorBit { get; set; }

        public int OSBit { get; set; }

        public string ScreenResolution { get; set; }

        public string MonitorSize { get; set; }

        public string ScreenWorkingArea { get; set; }

        public int NumberOfMonitor { get; set; }

        public int NumberOfProcessors { get; set; }

        public string ProcessorSpeed { get; set; }

        public string ProcessorIdentifier { get; set; }

        public string InstalledRAM { get; set; }
    }

    /// <summary>
    /// Holds much the same machine details as UserCollectedDataBag, but several names differ
    /// (OSBits vs OSBit, NumberOfProcessor vs NumberOfProcessors, NumberOfMonitors vs
    /// NumberOfMonitor). Values therefore do not carry over by matching property names. It also
    /// adds OSServicePack, UserDomainName and ErrorMessage.
    /// </summary>
    public class UserEnvironmentInfo
    {
        public int OSBits { get; set; }

        public int ProcessorBits { get; set; }

        public string OSServicePack { get; set; }

        public string OSVersion { get; set; }

        public string MachineName { get; set; }

        public string OSUserName { get; set; }

        public string OSName { get; set; }

        public string ScreenWorkingArea { get; set; }

        public string InstalledRAM { get; set; }

        public string ProcessorIdentifier { get; set; }

        public string ProcessorSpeed { get; set; }

        public int NumberOfProcessor { get; set; }

        public int NumberOfMonitors { get; set; }

        public string MonitorSize { get; set; }

        public string ScreenResolution { get; set; }

        public string ErrorMessage { get; set; }

        public string UserDomainName { get; set; }
    }

    public class UserErrorReportBag
    {
        /// <summary>
        /// An array, so one report can carry several exceptions, each reduced to strings plus an
        /// optional AdditionalInfo map.
        /// </summary>
        public SimpleExceptionLogInfo[] Exceptions { get; set; }

        public string StepsToReproduce { get; set; }

        public string UserProvidedName { get; set; }

        public string UserProvidedEmailAddress { get; set; }

        public UserCollectedDataBag CollectedInfo { get; set; }
    }

    public class UserFeedbackBag
    {
        public string FeedbackMessage { get; set; }

        public string UserProvidedName { get; set; }

        public string UserProvidedEmailAddress { get; set; }

        public UserCollectedDataBag CollectedInfo { get; set; }
    }
} 

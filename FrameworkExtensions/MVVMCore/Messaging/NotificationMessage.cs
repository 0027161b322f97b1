namespace FrameworkExtensions.MVVMCore.Messaging
{
    /// <summary>
    /// A message carrying a single notification string.
    /// </summary>
    public class NotificationMessage
    {
        public NotificationMessage(string notification)
        {
            Notification = notification;
        }

        public string Notification { get; }
    }
}

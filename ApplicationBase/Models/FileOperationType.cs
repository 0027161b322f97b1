/*
 * Stages of a file operation: idle, in progress while saving or loading, or finished.
 */
namespace ApplicationBase.Models
{
    public enum FileOperationType
    {
        None,
        Saving,
        Loading,
        Saved,
        Loaded
    }
}

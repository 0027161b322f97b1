/*
 * Three-way answer from a custom message box, including a cancel outcome.
 */
namespace ApplicationBase.Models
{
    public enum CustomMessageBoxResult
    {
        True,
        False,
        Cancel
    }
}

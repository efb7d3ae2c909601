/*
 * The icons a message dialog can show; Error is the only one.
 */
namespace Shared.Client.Enums
{
    public enum MessageDialogIcon
    {
        Error
    }
}

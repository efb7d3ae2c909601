/*
 * The buttons a message dialog can offer; OK is the only one.
 */
namespace Shared.Client.Enums
{
    public enum MessageDialogButton
    {
        OK
    }
}

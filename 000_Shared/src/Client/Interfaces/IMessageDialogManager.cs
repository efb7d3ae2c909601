using Shared.Client.Enums;

namespace Shared.Client.Interfaces
{
    /// <summary>
    /// Shows a message to the operator. The client app that hosts the view models provides it.
    /// </summary>
    public interface IMessageDialogManager
    {
        void Show(string message, string caption, MessageDialogButton button, MessageDialogIcon icon);
    }
}

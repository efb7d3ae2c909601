using Shared.Client.Enums;
using Shared.Client.Interfaces;

namespace ConsoleExample
{
    /// <summary>
    /// The console's message dialog: prints the message instead of showing a window.
    /// </summary>
    public class ConsoleMessageDialogManager : IMessageDialogManager
    {
        public void Show(string message, string caption, MessageDialogButton button, MessageDialogIcon icon)
        {
            Console.WriteLine($"  [{icon}] {caption}: {message}");
        }
    }
}

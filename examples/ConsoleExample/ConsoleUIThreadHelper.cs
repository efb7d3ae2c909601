using Shared.Interfaces;

namespace ConsoleExample
{
    /// <summary>
    /// A console has no UI thread: the action runs at once.
    /// </summary>
    public class ConsoleUIThreadHelper : IUIThreadHelper
    {
        public Task RunOnUIThreadAsync(Func<Task> action) => action();
    }
}

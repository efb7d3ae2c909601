using System;
using System.Threading.Tasks;

namespace Shared.Interfaces
{
    /// <summary>
    /// Runs work on the UI thread. The client app that hosts the view models provides it.
    /// </summary>
    public interface IUIThreadHelper
    {
        Task RunOnUIThreadAsync(Func<Task> action);
    }
}

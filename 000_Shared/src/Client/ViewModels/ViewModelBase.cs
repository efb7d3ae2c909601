using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Threading.Tasks;

namespace Shared.Client.ViewModels
{
    public abstract partial class ViewModelBase : ObservableObject
    {
        [ObservableProperty]
        private bool isInitialized;

        protected virtual Task InitializeAsync() => Task.CompletedTask;

        /// <summary>
        /// The view starts the view model through InitializeCommand. IsInitialized is set once
        /// InitializeAsync has finished.
        /// </summary>
        [RelayCommand]
        private async Task Initialize()
        {
            await InitializeAsync();
            IsInitialized = true;
        }
    }
}

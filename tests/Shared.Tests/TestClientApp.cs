/*
 * Records what view models pass to the client app's dialog, UI-thread and logging services instead
 * of showing or writing it. Work sent to the UI thread runs straight away on the caller.
 */
using Microsoft.Extensions.Logging;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.Wpf.ViewModels;
using Shared.Interfaces;

namespace Shared.Tests;

/// <summary>
/// The parts the client app hands to the view models, recording what they are given.
/// </summary>
public class TestClientApp : IMessageDialogManager, IUIThreadHelper, ILogger<ProductionConfirmationViewModel>
{
    public List<string> Messages { get; } = [];
    public List<Exception?> Errors { get; } = [];

    public void Show(string message, string caption, MessageDialogButton button, MessageDialogIcon icon) => Messages.Add(message);

    /// <summary>
    /// The action runs on the calling thread and its task is returned as is, so tests need no
    /// dispatcher.
    /// </summary>
    public Task RunOnUIThreadAsync(Func<Task> action) => action();

    /// <summary>
    /// Keeps only the exception, or null when there is none, whatever the level. The level and
    /// message text are dropped.
    /// </summary>
    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter) => Errors.Add(exception);

    public bool IsEnabled(LogLevel logLevel) => true;

    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
}

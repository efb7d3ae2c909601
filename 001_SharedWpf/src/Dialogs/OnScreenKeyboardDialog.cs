namespace Shared.Wpf.Dialogs;

/// <summary>
/// The full keyboard: digits, letters and space.
/// </summary>
public class OnScreenKeyboardDialog(string text, string title) : KeyboardDialog(text, title, "1234567890QWERTYUIOPASDFGHJKLZXCVBNM ", 10);

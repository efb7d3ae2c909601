namespace Shared.Wpf.Dialogs;

/// <summary>
/// The number pad, for TextBoxes whose InputScope lists Digits.
/// </summary>
public class NumericKeypadDialog(string text, string title) : KeyboardDialog(text, title, "7894561230", 3);

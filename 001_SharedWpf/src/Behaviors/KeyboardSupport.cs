/*
 * Turns a TextBox into a touch-style input. When the attached IsKeyboardEnabled flag is set, the
 * box becomes read-only, and a mouse press opens a modal numeric keypad or on-screen keyboard
 * instead of placing the caret. The keypad is chosen when the box's InputScope includes Digits,
 * and the attached Title becomes the dialog title. A confirmed dialog writes its result back into
 * Text; the full keyboard then also simulates a Return key press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Shared.Wpf.Dialogs;
using WindowsInput;
using WindowsInput.Native;

namespace Shared.Wpf.Behaviors;

public static class KeyboardSupport
{
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.RegisterAttached("Title", typeof(string), typeof(KeyboardSupport), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty IsKeyboardEnabledProperty =
        DependencyProperty.RegisterAttached("IsKeyboardEnabled", typeof(bool), typeof(KeyboardSupport), new PropertyMetadata(false, OnIsKeyboardEnabledChanged));

    public static string GetTitle(DependencyObject obj) =>
        (string)obj.GetValue(TitleProperty);

    public static void SetTitle(DependencyObject obj, string value) =>
        obj.SetValue(TitleProperty, value);

    public static bool GetIsKeyboardEnabled(DependencyObject obj) =>
        (bool)obj.GetValue(IsKeyboardEnabledProperty);

    public static void SetIsKeyboardEnabled(DependencyObject obj, bool value) =>
        obj.SetValue(IsKeyboardEnabledProperty, value);

    private static void OnIsKeyboardEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is TextBox textBox)
        {
            if ((bool)e.NewValue)
            {
                // Read-only blocks direct typing, so text changes come through the dialogs.
                textBox.IsReadOnly = true;
                textBox.PreviewMouseDown += TextBox_MouseDown;
            }
            else
            {
                textBox.PreviewMouseDown -= TextBox_MouseDown;
            }
        }
    }

    private static void TextBox_MouseDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is not TextBox textBox)
        {
            return;
        }

        // If click originated from a child Button, bail out and let the button handle it.
        if (e.OriginalSource is DependencyObject source
            && FindAncestor<Button>(source) is not null)
        {
            return;
        }

        // stop the built‑in focus behavior
        e.Handled = true;

        // This is true only when some InputScopeName equals Digits. A null InputScope or null
        // Names gives false, because the null-conditional yields null and null == true is false.
        var isDigitsInput = textBox.InputScope is not null
            && textBox.InputScope.Names?
                .Cast<InputScopeName>()
                .Any(n => n.NameValue == InputScopeNameValue.Digits) == true;

        // Let the first MouseDown finish, then pop up our dialog
        Application.Current.Dispatcher.BeginInvoke(() =>
        {
            if (isDigitsInput)
            {
                ShowNumericKeypad(textBox);
            }
            else
            {
                ShowOnScreenKeyboard(textBox);
            }

            // Make sure it stays focusable so you can click again
            textBox.Focusable = true;
        }, DispatcherPriority.Background);
    }

    private static void ShowNumericKeypad(TextBox textBox)
    {
        // ShowDialog blocks until the keypad closes, and only a true result replaces the text, so
        // cancelling leaves it unchanged.
        var keypad = new NumericKeypadDialog(textBox.Text, GetTitle(textBox));

        if (keypad.ShowDialog() == true)
        {
            textBox.Text = keypad.Result;
        }

        textBox.Focus();
    }

    private static void ShowOnScreenKeyboard(TextBox textBox)
    {
        var keyboard = new OnScreenKeyboardDialog(textBox.Text, GetTitle(textBox));

        // show the dialog
        if (keyboard.ShowDialog() == true)
        {
            // Focus returns to the box before the simulated Return, because the simulated key goes
            // to whatever element holds keyboard focus.
            textBox.Focus();
            textBox.Text = keyboard.Result;

            SendKey(VirtualKeyCode.RETURN);
        }

        textBox.Focus();
    }

    private static void SendKey(VirtualKeyCode key)
    {
        new InputSimulator().Keyboard.KeyPress(key);
    }

    /// <summary>
    /// Walks the visual tree upward from current, itself included, and returns the first element of
    /// type T, or null once the root is passed.
    /// </summary>
    private static T? FindAncestor<T>(DependencyObject? current)
            where T : DependencyObject
    {
        while (current is not null)
        {
            if (current is T match)
            {
                return match;
            }

            current = VisualTreeHelper.GetParent(current);
        }

        return null;
    }
}

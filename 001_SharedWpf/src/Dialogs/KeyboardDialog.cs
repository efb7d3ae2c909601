/*
 * Builds a whole touch keyboard window in code: a read-only display, one button per character of
 * the key string in a grid of the given column count, a backspace key and Cancelar and OK. Neither
 * the display nor the buttons can take focus, so tapping keys leaves focus where it was.
 * Subclasses only choose the key string and the column count.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Shared.Wpf.Dialogs;

/// <summary>
/// A modal window that edits a text with on-screen keys, for touch screens. OK closes it with true
/// and Result holds the edited text; Cancelar closes it with false.
/// </summary>
public abstract class KeyboardDialog : Window
{
    private readonly TextBox _display;

    protected KeyboardDialog(string text, string title, string keys, int columns)
    {
        Title = title;
        SizeToContent = SizeToContent.WidthAndHeight;
        ResizeMode = ResizeMode.NoResize;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        FontSize = 24;

        _display = new TextBox { Text = text, IsReadOnly = true, Focusable = false, Margin = new Thickness(4) };

        var keyGrid = new UniformGrid { Columns = columns };
        foreach (var key in keys)
            keyGrid.Children.Add(CreateButton(key == ' ' ? "Espaço" : key.ToString(), () => _display.Text += key));
        // Backspace drops the last character; Math.Max keeps an empty text empty instead of asking
        // for a negative range.
        keyGrid.Children.Add(CreateButton("⌫", () => _display.Text = _display.Text[..Math.Max(0, _display.Text.Length - 1)]));

        var actions = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Right,
            Children = { CreateButton("Cancelar", () => DialogResult = false), CreateButton("OK", () => DialogResult = true) }
        };

        Content = new StackPanel { Margin = new Thickness(8), Children = { _display, keyGrid, actions } };
    }

    public string Result => _display.Text;

    private static Button CreateButton(string caption, Action click)
    {
        var button = new Button { Content = caption, MinWidth = 64, MinHeight = 64, Margin = new Thickness(4), Focusable = false };
        button.Click += (_, _) => click();
        return button;
    }
}

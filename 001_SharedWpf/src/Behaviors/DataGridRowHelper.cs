/*
 * Lets a DataGridRow whose DataContext is a TreeGridElement bind to that element's DataItem
 * instead. Setting the attached BindDataContext flag to true hooks the row's DataContextChanged
 * event and replaces the context at once. Every later context change runs the same replacement, so
 * the row's cell bindings resolve against the unwrapped data item rather than the tree wrapper.
 */
using System.Windows;
using System.Windows.Controls;
using Shared.Wpf.Components;

namespace Shared.Wpf.Behaviors;

public static class DataGridRowHelper
{
    public static readonly DependencyProperty BindDataContextProperty =
        DependencyProperty.RegisterAttached(
            "BindDataContext",
            typeof(bool),
            typeof(DataGridRowHelper),
            new PropertyMetadata(false, OnBindDataContextChanged));

    public static bool GetBindDataContext(DependencyObject obj) =>
        (bool)obj.GetValue(BindDataContextProperty);

    public static void SetBindDataContext(DependencyObject obj, bool value) =>
        obj.SetValue(BindDataContextProperty, value);

    private static void OnBindDataContextChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        // Switching the value to true attaches the DataContextChanged handler; switching it back to
        // false removes it.
        if (d is DataGridRow row && e.NewValue is true)
        {
            row.DataContextChanged += Row_DataContextChanged;

            // Set initial DataContext
            UpdateRowDataContext(row);
        }
        else if (d is DataGridRow unboundRow)
        {
            unboundRow.DataContextChanged -= Row_DataContextChanged;
        }
    }

    private static void Row_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is DataGridRow row)
        {
            UpdateRowDataContext(row);
        }
    }

    private static void UpdateRowDataContext(DataGridRow row)
    {
        if (row.DataContext is TreeGridElement item)
        {
            // Assigning DataContext raises DataContextChanged again. That second pass stops at the
            // type check because the new value is the unwrapped item, unless that item is itself a
            // TreeGridElement.
            row.DataContext = item.DataItem;
        }
    }
}

namespace Shared.Wpf.Components;

/// <summary>
/// Wraps an item shown as a row of a tree grid. DataGridRowHelper unwraps it to the DataItem.
/// </summary>
public class TreeGridElement(object dataItem)
{
    public object DataItem { get; } = dataItem;
}

using System.Windows;
using System.Windows.Controls;

namespace Shared.Wpf.Common;

/// <summary>
/// Describes a DataGrid column as data. It is a FrameworkElement, so the models inherit Width and the
/// layout properties that their cell templates set.
/// </summary>
public abstract class DataGridColumnModel : FrameworkElement
{
    public object? Header { get; set; }

    public bool IsSortable { get; set; } = true;

    public string? SortMemberPath { get; set; }

    public abstract DataGridColumn CreateColumn();

    /// <summary>
    /// A Width that is not set (NaN) gives an Auto column; any other gives that many pixels.
    /// </summary>
    protected static DataGridLength ConvertToDataGridLength(double width) =>
        double.IsNaN(width) ? DataGridLength.Auto : new DataGridLength(width);
}

/*
 * Describes a DataGrid combo box column and turns it into a DataGridComboBoxColumn whose choices
 * come from ItemsSource.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Data;

namespace Shared.Wpf.Common;

public class ComboBoxDataGridColumnModel : DataGridColumnModel
{
    public required IEnumerable ItemsSource { get; set; }

    public required string DisplayMemberPath { get; set; }

    public required string SelectedItemBinding { get; set; }

    public required string SelectedValuePath { get; set; }

    public required string SelectedValueBinding { get; set; }

    public override DataGridColumn CreateColumn()
    {
        // Both SelectedItemBinding and SelectedValueBinding are set from their paths, so a row is
        // bound both by the whole chosen item and by its value at SelectedValuePath.
        return new DataGridComboBoxColumn
        {
            Header = Header,
            ItemsSource = ItemsSource,
            DisplayMemberPath = DisplayMemberPath,
            SelectedItemBinding = new Binding(SelectedItemBinding),
            SelectedValuePath = SelectedValuePath,
            SelectedValueBinding = new Binding(SelectedValueBinding),
            Width = ConvertToDataGridLength(Width),
            CanUserSort = IsSortable,
            SortMemberPath = SortMemberPath
        };
    }
}

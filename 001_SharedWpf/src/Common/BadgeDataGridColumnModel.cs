/*
 * Describes a DataGrid column that shows a bound value as a rounded, centred badge. CreateColumn
 * builds a template column whose cell is a Border wrapping a TextBlock, assembled with
 * FrameworkElementFactory from the settings given at creation. The text comes from the Binding
 * path, formatted with StringFormat.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Shared.Wpf.Common;

public class BadgeDataGridColumnModel : DataGridColumnModel
{
    public required string Binding { get; init; }

    public string StringFormat { get; init; } = string.Empty;

    /// <summary>
    /// This is a binding path on the row item, not a colour. When it is blank, the badge background
    /// is red.
    /// </summary>
    public string Background { get; init; } = string.Empty;

    /// <summary>
    /// Unlike Background, this is a literal colour string such as "#FF0000" or "Red". It is parsed
    /// once when the template is built and applied to every cell.
    /// </summary>
    public string Foreground { get; init; } = string.Empty;

    /// <summary>
    /// A font weight name such as Bold, converted by FontWeightConverter; leaving it blank keeps
    /// the default weight.
    /// </summary>
    public string FontWeight { get; set; } = string.Empty;

    public CornerRadius CornerRadius { get; set; } = new(10);

    public Thickness Padding { get; set; } = new(8, 2, 8, 2);

    public double MinWidth { get; set; } = 20;

    public override DataGridColumn CreateColumn()
    {
        var binding = new Binding(Binding)
        {
            StringFormat = StringFormat
        };

        return new DataGridTemplateColumn
        {
            Header = Header,
            Width = ConvertToDataGridLength(Width),
            CanUserSort = IsSortable,
            SortMemberPath = SortMemberPath,
            CellTemplate = CreateCellTemplate(binding)
        };
    }

    private DataTemplate CreateCellTemplate(Binding binding)
    {
        var borderFactory = new FrameworkElementFactory(typeof(Border));
        borderFactory.SetValue(Border.PaddingProperty, Padding);
        borderFactory.SetValue(Border.CornerRadiusProperty, CornerRadius);
        borderFactory.SetValue(MinWidthProperty, MinWidth);
        // Centering sizes the border to its text instead of letting it fill the cell. MinWidth, 20
        // by default, keeps a one-character value from shrinking the badge below that.
        borderFactory.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
        borderFactory.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);

        if (!string.IsNullOrWhiteSpace(Background))
        {
            var backgroundBinding = new Binding(Background);
            borderFactory.SetBinding(Border.BackgroundProperty, backgroundBinding);
        }
        else
        {
            borderFactory.SetValue(Border.BackgroundProperty, Brushes.Red);
        }

        var textFactory = new FrameworkElementFactory(typeof(TextBlock));
        textFactory.SetBinding(TextBlock.TextProperty, binding);

        textFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center);
        textFactory.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
        textFactory.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);

        if (!string.IsNullOrWhiteSpace(Foreground))
        {
            textFactory.SetValue(
                TextBlock.ForegroundProperty,
                new SolidColorBrush(
                    (Color)ColorConverter.ConvertFromString(Foreground)));
        }

        if (!string.IsNullOrWhiteSpace(FontWeight))
        {
            textFactory.SetValue(
                TextBlock.FontWeightProperty,
                new FontWeightConverter().ConvertFromString(FontWeight));
        }

        borderFactory.AppendChild(textFactory);

        return new DataTemplate
        {
            VisualTree = borderFactory
        };
    }
}

/*
 * Alignment choices for grid columns, one for cell content and one for text.
 */
namespace Shared.Wpf.Common;

public enum ColumnHorizontalAlignment
{
    Left,
    Center,
    Right,
    Stretch
}

public enum ColumnTextAlignment
{
    Left,
    Center,
    Right,
    Justify
}

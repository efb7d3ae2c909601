/*
 * Fills a DataGrid with two columns built from column models, a badge column for the egg count and
 * a combo column for the grade, and with rows wrapped in TreeGridElement. Two handlers hide the
 * selected tab and show it again.
 */
using System.Windows;
using System.Windows.Controls;
using Shared.Wpf.Common;
using Shared.Wpf.Components;

namespace WpfExample;

public partial class MainWindow : Window
{
    private TabItem? _hiddenTab;

    public MainWindow()
    {
        InitializeComponent();

        var grades = new[] { new Grade("M", "Médio"), new Grade("L", "Grande"), new Grade("XL", "Muito grande") };
        // Width here is the FrameworkElement width, NaN unless set; the base model's converter
        // turns 120 into a 120-pixel column and NaN, as in the combo column, into Auto.
        Grid.Columns.Add(new BadgeDataGridColumnModel
        {
            Header = "Ovos",
            Binding = nameof(EggRow.Count),
            StringFormat = "{0:N0} ovos",
            Background = nameof(EggRow.Color),
            Foreground = "White",
            Width = 120
        }.CreateColumn());
        Grid.Columns.Add(new ComboBoxDataGridColumnModel
        {
            Header = "Calibre",
            ItemsSource = grades,
            DisplayMemberPath = nameof(Grade.Name),
            SelectedItemBinding = nameof(EggRow.Grade),
            SelectedValuePath = nameof(Grade.Code),
            SelectedValueBinding = nameof(EggRow.GradeCode)
        }.CreateColumn());

        Grid.ItemsSource = new[]
        {
            new TreeGridElement(new EggRow { Count = 1440, Color = "SeaGreen", Grade = grades[0], GradeCode = "M" }),
            new TreeGridElement(new EggRow { Count = 360, Color = "DarkOrange", Grade = grades[2], GradeCode = "XL" })
        };
    }

    private void HideSelectedTab(object sender, RoutedEventArgs e)
    {
        // Only the last hidden tab is remembered, so hiding a second tab loses the first.
        _hiddenTab = (TabItem)Tabs.SelectedItem;
        _hiddenTab.Visibility = Visibility.Collapsed;
    }

    private void ShowHiddenTab(object sender, RoutedEventArgs e)
    {
        // Null-conditional assignment: nothing happens when no tab has been hidden.
        _hiddenTab?.Visibility = Visibility.Visible;
    }
}

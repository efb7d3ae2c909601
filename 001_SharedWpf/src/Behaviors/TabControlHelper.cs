/*
 * Keeps a TabControl from showing a hidden tab. With AutoSelectFirstVisible set, each generated
 * TabItem's IsVisibleChanged is watched, and when the selected tab is not visible the first
 * visible tab is selected, or none is. Hooks are placed on Loaded and removed on Unloaded. Tab
 * containers may be generated after Loaded, so a per-control StatusChanged handler hooks the
 * containers again whenever generation completes. That handler is kept in a weak table so it can
 * be found and removed later.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Shared.Wpf.Behaviors;

public static class TabControlHelper
{
    public static readonly DependencyProperty AutoSelectFirstVisibleProperty =
        DependencyProperty.RegisterAttached(
            "AutoSelectFirstVisible",
            typeof(bool),
            typeof(TabControlHelper),
            new PropertyMetadata(false, OnEnableChanged));

    /// <summary>
    /// Weak keys let a TabControl be collected without this table holding it. The stored delegate
    /// is the exact instance that must be removed from the generator's StatusChanged.
    /// </summary>
    private static readonly ConditionalWeakTable<TabControl, EventHandler> StatusHandlers = new();

    public static bool GetAutoSelectFirstVisible(DependencyObject obj) =>
        (bool)obj.GetValue(AutoSelectFirstVisibleProperty);

    public static void SetAutoSelectFirstVisible(DependencyObject obj, bool value) =>
        obj.SetValue(AutoSelectFirstVisibleProperty, value);

    private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TabControl tabControl)
        {
            return;
        }

        if ((bool)e.NewValue)
        {
            tabControl.Loaded += TabControl_Loaded;
            tabControl.Unloaded += TabControl_Unloaded;
        }
        else
        {
            tabControl.Loaded -= TabControl_Loaded;
            tabControl.Unloaded -= TabControl_Unloaded;
        }
    }

    private static void TabControl_Loaded(object sender, RoutedEventArgs e)
    {
        var tabControl = (TabControl)sender;
        HookGenerator(tabControl);
        HookContainers(tabControl);
    }

    private static void TabControl_Unloaded(object sender, RoutedEventArgs e)
    {
        var tabControl = (TabControl)sender;
        if (StatusHandlers.TryGetValue(tabControl, out var handler))
        {
            tabControl.ItemContainerGenerator.StatusChanged -= handler;
            StatusHandlers.Remove(tabControl);
        }

        UnhookContainers(tabControl);
    }

    private static void HookGenerator(TabControl tabControl)
    {
        // Removing the earlier handler before adding a new one keeps repeated Loaded events from
        // stacking StatusChanged handlers on the same control.
        if (StatusHandlers.TryGetValue(tabControl, out var previous))
        {
            tabControl.ItemContainerGenerator.StatusChanged -= previous;
        }

        EventHandler handler =
            (s, ev) =>
            {
                if (tabControl.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    HookContainers(tabControl);
                }
            };

        StatusHandlers.AddOrUpdate(tabControl, handler);
        tabControl.ItemContainerGenerator.StatusChanged += handler;
    }

    private static void HookContainers(TabControl tabControl)
    {
        foreach (var item in tabControl.Items)
        {
            if (tabControl.ItemContainerGenerator.ContainerFromItem(item) is TabItem tabItem)
            {
                // Remove-then-add makes hooking idempotent. HookContainers runs on Loaded and
                // after every completed generation, and without the removal each pass would add
                // one more handler per tab.
                tabItem.IsVisibleChanged -= Tab_IsVisibleChanged;
                tabItem.IsVisibleChanged += Tab_IsVisibleChanged;
            }
        }
    }

    private static void UnhookContainers(TabControl tabControl)
    {
        foreach (var item in tabControl.Items)
        {
            if (tabControl.ItemContainerGenerator.ContainerFromItem(item) is TabItem tabItem)
            {
                tabItem.IsVisibleChanged -= Tab_IsVisibleChanged;
            }
        }
    }

    private static void Tab_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is not TabItem tabItem)
        {
            return;
        }

        // The handler is static and shared by every control, so the owning TabControl is found
        // from the container itself.
        if (ItemsControl.ItemsControlFromItemContainer(tabItem) is not TabControl tabControl)
        {
            return;
        }

        // If the currently‑selected tab is hidden, pick another. SelectedItem is a data item when
        // the tabs come from ItemsSource, so its TabItem is looked up through the generator.
        if (tabControl.ItemContainerGenerator.ContainerFromItem(tabControl.SelectedItem) is not TabItem currentSel || currentSel.Visibility != Visibility.Visible)
        {
            // This also runs when nothing is selected or the selection has no generated container,
            // because the pattern match then fails.
            SelectFirstVisible(tabControl);
        }
    }

    private static void SelectFirstVisible(TabControl tabControl)
    {
        // Scans in Items order, so the earliest visible tab wins. Items without a generated
        // container are skipped, and if none qualifies the selection is cleared.
        foreach (var item in tabControl.Items)
        {
            if (tabControl.ItemContainerGenerator.ContainerFromItem(item) is TabItem tabItem && tabItem.Visibility == Visibility.Visible)
            {
                // Selects by item, which is the TabItem itself when the tabs are declared directly.
                tabControl.SelectedItem = item;
                return;
            }
        }

        // Nothing visible
        tabControl.SelectedIndex = -1;
    }
}

using System.Windows;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

/// <summary>
/// Just some attached behavior that can be used in WPF where there's no code behind at hand (e.g. ControlTemplate)
/// and where you have no control over the place where the tab control will be used (needed for reusable templates).
/// </summary>
public static class TabControlHelpers
{
    #region Properties
    public static readonly DependencyProperty RenderAllTabsAtLoadProperty = 
        DependencyProperty.RegisterAttached
        (
            "RenderAllTabsAtLoad", 
            typeof(bool), 
            typeof(TabControlHelpers),
            new PropertyMetadata(false, OnRenderAllTabsAtLoadChanged)
        );
    #endregion


    #region Getter & Setter Methods
    public static bool GetRenderAllTabsAtLoad(DependencyObject obj)
    {
        return (bool)(obj?.GetValue(RenderAllTabsAtLoadProperty) ?? false);
    }

    public static void SetRenderAllTabsAtLoad(DependencyObject obj, bool value)
    {
        obj?.SetValue(RenderAllTabsAtLoadProperty, value);
    }
    #endregion

    #region Event Helper Methods

    /// <summary>
    /// Only a TabControl is hooked. On other elements the property has no effect.
    /// </summary>
    private static void OnRenderAllTabsAtLoadChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is not TabControl tabControl)
        {
            return;
        }

        if ((bool)args.NewValue)
        {
            // FrameworkElement is the source type because Loaded is declared there.
            WeakEventManager<FrameworkElement, RoutedEventArgs>.AddHandler(tabControl, nameof(TabControl.Loaded), OnRenderAllTabsAtLoadTabControlLoaded);
        }
        else
        {
            WeakEventManager<FrameworkElement, RoutedEventArgs>.RemoveHandler(tabControl, nameof(TabControl.Loaded), OnRenderAllTabsAtLoadTabControlLoaded);
        }
    }

    // this is some ugly code. But what is the better option here... :(
    // the problem is when a TabControl is loaded, WPF only renders the first TabItem.
    // therefore all Tabs are rendered here to show their content
    private static void OnRenderAllTabsAtLoadTabControlLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not TabControl tabControl)
        {
            return;
        }

        // Selects each tab from last to first and forces a layout pass each time so its content is
        // built. The original selection is restored afterwards. Every step raises
        // SelectionChanged, and with no items the loop does nothing.
        var lastIndex = tabControl.SelectedIndex;
        for (var i = tabControl.Items.Count - 1; i >= 0; i--)
        {
            tabControl.SelectedIndex = i;
            tabControl.UpdateLayout();
        }
        // This may restore -1 when nothing was selected. Loaded can fire again when the control
        // re-enters the tree, and that repeats the whole cycle.
        tabControl.SelectedIndex = lastIndex;
    }

    #endregion
}

/*
 * Wraps an expander as an IExpandableView. IsExpanded reads and writes the expander directly, and
 * both its Expanded and Collapsed events are forwarded as one IsExpandedChanged event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

public partial class SelectedBaseTypeView : UserControl, IExpandableView
{
    public SelectedBaseTypeView()
    {
        InitializeComponent();
        Loaded += (view, viewArgs) =>
        {
            // Subscribed on Loaded and removed on Unloaded in matching pairs, so forwarding only
            // happens while the view is in the tree.
            TheExpander.Expanded += TheExpander_IsExpandedChanged;
            TheExpander.Collapsed += TheExpander_IsExpandedChanged;
        };
        Unloaded += (view, viewArgs) =>
        {
            TheExpander.Expanded -= TheExpander_IsExpandedChanged;
            TheExpander.Collapsed -= TheExpander_IsExpandedChanged;
        };
    }

    public event EventHandler? IsExpandedChanged;
    
    public bool IsExpanded
    {
        get => TheExpander.IsExpanded;
        set => TheExpander.IsExpanded = value;
    }

    /// <summary>
    /// Registered without metadata, so GridWidth defaults to 0.0.
    /// </summary>
    public static readonly DependencyProperty GridWidthProperty =

        DependencyProperty.Register(nameof(GridWidth), typeof(double),
            typeof(SelectedBaseTypeView));

    public double GridWidth
    {
        get => (double)GetValue(GridWidthProperty);
        set => SetValue(GridWidthProperty, value);
    }

    private void TheExpander_IsExpandedChanged(object sender, RoutedEventArgs e)
    {
        // Raised with this view as sender; listeners read IsExpanded to learn the new state.
        IsExpandedChanged?.Invoke(this, EventArgs.Empty);
    }
}

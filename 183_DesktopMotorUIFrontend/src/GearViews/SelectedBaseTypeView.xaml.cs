/*
 * An expandable panel for the selected base type. Its IsExpanded reads and writes the inner
 * expander, and it turns the expander's Expanded and Collapsed events into one IsExpandedChanged
 * event. Those subscriptions exist only between Loaded and Unloaded, so expanding or collapsing
 * while unloaded raises nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;

namespace Desktop.Motor.UI.Frontend.GearViews;

/// <summary>
/// Interaction logic for SelectedBaseTypeView.xaml.
/// </summary>
public partial class SelectedBaseTypeView : UserControl, IExpandableView
{
    #region events

    /// <summary>
    /// Raised for both expanding and collapsing with empty args, so listeners read IsExpanded to
    /// learn the new state.
    /// </summary>
    public event EventHandler IsExpandedChanged;

    #endregion

    #region properties

    /// <summary>
    /// Registered without metadata, so its default is 0.0 and no change callback runs.
    /// </summary>
    public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(
        "GridWidth", typeof(double), typeof(SelectedBaseTypeView));

    public double GridWidth { get => (double)GetValue(GridWidthProperty); set => SetValue(GridWidthProperty, value); }

    /// <summary>
    /// Stores no state of its own; setting it raises IsExpandedChanged through the expander's
    /// events only while the view is loaded.
    /// </summary>
    public bool IsExpanded { get => TheExpander.IsExpanded; set => TheExpander.IsExpanded = value; }

    #endregion

    public SelectedBaseTypeView()
    {
        InitializeComponent();
        Loaded += (_, _) =>
        {
            TheExpander.Expanded += TheExpander_IsExpandedChanged;
            TheExpander.Collapsed += TheExpander_IsExpandedChanged;
        };
        Unloaded += (_, _) =>
        {
            TheExpander.Expanded -= TheExpander_IsExpandedChanged;
            TheExpander.Collapsed -= TheExpander_IsExpandedChanged;
        };
    }

    #region private methods

    [SuppressMessage("Design", "MA0091:Sender should be \'this\' for instance events", Justification =
        "Signature is defined by event handler")]
    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void TheExpander_IsExpandedChanged(object sender, RoutedEventArgs e)
    {
        // The null-conditional call makes a change with no subscribers a no-op.
        IsExpandedChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}

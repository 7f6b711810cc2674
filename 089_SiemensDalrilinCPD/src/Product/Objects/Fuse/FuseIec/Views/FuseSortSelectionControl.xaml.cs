/*
 * WPF code-behind for a control that exposes two boolean sort flags as dependency properties. Both
 * are registered to bind two-way by default, so choices made in the control's XAML flow back to a
 * bound view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Views;

public partial class FuseSortSelectionControl : UserControl
{
    public FuseSortSelectionControl()
    {
        InitializeComponent();
    }

    public bool SortByRelevance
    {
        get => (bool)GetValue(SortByRelevanceProperty);
        set => SetValue(SortByRelevanceProperty, value);
    }

    /// <summary>
    /// With no default value given, the property starts false, and a binding without an explicit
    /// Mode writes changes back to its source.
    /// </summary>
    public static readonly DependencyProperty SortByRelevanceProperty = DependencyProperty.Register(
        nameof(SortByRelevance),
        typeof(bool),
        typeof(FuseSortSelectionControl),
        new FrameworkPropertyMetadata
        {
            BindsTwoWayByDefault = true
        });

    public bool SortByArticleNumber
    {
        get => (bool)GetValue(SortByArticleNumberProperty);
        set => SetValue(SortByArticleNumberProperty, value);
    }

    /// <summary>
    /// Registered the same way as SortByRelevanceProperty, with no link between the two flags.
    /// </summary>
    public static readonly DependencyProperty SortByArticleNumberProperty = DependencyProperty.Register(
        nameof(SortByArticleNumber),
        typeof(bool),
        typeof(FuseSortSelectionControl),
        new FrameworkPropertyMetadata
        {
            BindsTwoWayByDefault = true
        });
}

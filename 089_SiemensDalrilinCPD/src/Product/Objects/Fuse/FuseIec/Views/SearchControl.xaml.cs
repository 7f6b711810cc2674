/*
 * WPF code-behind for a control that receives a SearchFilterBase from its parent through a
 * dependency property.
 */
using System.Windows;
using System.Windows.Controls;

using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Views;

public partial class SearchControl : UserControl
{
    public SearchFilterBase SearchFilter
    {
        get => (SearchFilterBase)GetValue(SearchFilterProperty);
        set => SetValue(SearchFilterProperty, value);
    }

    /// <summary>
    /// With no metadata, this property defaults to null and binds one-way unless a binding sets
    /// another Mode.
    /// </summary>
    public static readonly DependencyProperty SearchFilterProperty = DependencyProperty.Register(
        nameof(SearchFilter),
        typeof(SearchFilterBase),
        typeof(SearchControl));

    public SearchControl()
    {
        InitializeComponent();

    }
}

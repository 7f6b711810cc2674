/*
 * WPF user control whose content comes entirely from its XAML; the constructor only builds that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.ViewModels.Filter;

namespace Desktop.Common.UI.Frontend.Views.Filter;

/// <summary>
///     Interaction logic for FilterPureTextView.xaml
/// </summary>
public partial class FilterPureTextView : UserControl
{
    public FilterPureTextView()
    {
        InitializeComponent();
    }
}

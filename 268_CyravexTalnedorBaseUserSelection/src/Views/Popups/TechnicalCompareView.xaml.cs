/*
 * Code-behind for a WPF popup view; the constructor only calls InitializeComponent to build its
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Views.Popups;

/// <summary>
///     Interaction logic for TechnicalCompareView.xaml
/// </summary>
public partial class TechnicalCompareView 
{
    public TechnicalCompareView()
    {
        InitializeComponent();
    }
}

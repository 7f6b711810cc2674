/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

/// <summary>Interaction logic for BusyIndicatorView.xaml</summary>
[ExcludeFromCodeCoverage]
public partial class BusyIndicatorView : UserControl
{
    public BusyIndicatorView()
    {
        InitializeComponent();
    }
}

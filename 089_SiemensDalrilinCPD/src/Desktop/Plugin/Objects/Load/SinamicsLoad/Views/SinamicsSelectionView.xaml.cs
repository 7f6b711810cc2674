/*
 * Code-behind for a WPF user control that adds no logic beyond loading its paired XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.Views;

[ExcludeFromCodeCoverage]
public partial class SinamicsSelectionView : UserControl
{
    public SinamicsSelectionView()
    {
        InitializeComponent();
    }
}

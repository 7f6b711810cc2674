/*
 * Code-behind for a WPF user control whose layout and behaviour are defined entirely in its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views;

[ExcludeFromCodeCoverage]
public partial class ET200SPSelectionView : UserControl
{
    public ET200SPSelectionView()
    {
        InitializeComponent();
    }
}

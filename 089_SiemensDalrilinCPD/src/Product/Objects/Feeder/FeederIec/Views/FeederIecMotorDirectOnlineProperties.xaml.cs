/*
 * Code-behind for a WPF user control whose content comes wholly from its paired XAML file.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views;

[ExcludeFromCodeCoverage]
public partial class FeederIecMotorDirectOnlineProperties : UserControl
{
    public FeederIecMotorDirectOnlineProperties()
    {
        // Loads the XAML that defines this control's content.
        InitializeComponent();
    }
}

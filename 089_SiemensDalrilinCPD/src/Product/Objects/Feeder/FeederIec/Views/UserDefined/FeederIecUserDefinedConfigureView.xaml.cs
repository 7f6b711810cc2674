/*
 * Code-behind for a WPF user control with no logic of its own, built entirely from its XAML
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.UserDefined;

[ExcludeFromCodeCoverage]
public partial class FeederIecUserDefinedConfigureView : UserControl
{
    public FeederIecUserDefinedConfigureView()
    {
        InitializeComponent();
    }
}

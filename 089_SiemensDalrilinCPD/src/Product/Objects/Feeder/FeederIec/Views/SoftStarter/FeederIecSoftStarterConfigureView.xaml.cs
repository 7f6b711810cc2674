/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML layout in the
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.SoftStarter
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecSoftStarterConfigureView : UserControl
    {
        public FeederIecSoftStarterConfigureView()
        {
            InitializeComponent();
        }
    }
}

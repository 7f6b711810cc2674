/*
 * Code-behind for a WPF user control; the constructor only loads the XAML layout, and the class is
 * excluded from code coverage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.SoftStarter
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecSoftStarterProperties : UserControl
    {
        public FeederIecSoftStarterProperties()
        {
            InitializeComponent();
        }
    }

}

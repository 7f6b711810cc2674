/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML layout; coverage tools
 * skip it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.Common
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecSldView : UserControl
    {
        public FeederIecSldView()
        {
            InitializeComponent();
        }
    }
}

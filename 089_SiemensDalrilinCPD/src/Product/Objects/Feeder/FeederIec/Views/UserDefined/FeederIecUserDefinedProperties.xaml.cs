/*
 * Code-behind for a WPF user control; it adds no logic and only loads its XAML layout when
 * constructed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.UserDefined
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecUserDefinedProperties : UserControl
    {
        public FeederIecUserDefinedProperties()
        {
            InitializeComponent();
        }
    }
}

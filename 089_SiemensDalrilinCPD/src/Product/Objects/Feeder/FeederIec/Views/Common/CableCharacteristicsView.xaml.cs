/*
 * Code-behind for a WPF user control whose constructor only loads the paired XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.Common
{
    [ExcludeFromCodeCoverage]
    public partial class CableCharacteristics : UserControl
    {
        public CableCharacteristics()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}

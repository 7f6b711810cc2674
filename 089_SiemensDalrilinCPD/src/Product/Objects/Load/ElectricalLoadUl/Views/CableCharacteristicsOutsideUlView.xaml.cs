/*
 * Code-behind for a WPF user control whose layout lives entirely in its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Views
{
    /// <inheritdoc cref="UserControl" />
    [ExcludeFromCodeCoverage]
    public partial class CableCharacteristicsOutsideUlView : UserControl
    {
        public CableCharacteristicsOutsideUlView()
        {
            // Loads the XAML-defined element tree; without this call the control renders empty.
            InitializeComponent();
        }
    }
}

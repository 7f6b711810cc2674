/*
 * WPF user control code-behind with no logic of its own; the constructor only loads the
 * XAML-declared layout, excluded from coverage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Views
{
    [ExcludeFromCodeCoverage]
    public partial class ConductorMinimumAmpacityView : UserControl
    {
        public ConductorMinimumAmpacityView()
        {
            InitializeComponent();
        }
    }
}

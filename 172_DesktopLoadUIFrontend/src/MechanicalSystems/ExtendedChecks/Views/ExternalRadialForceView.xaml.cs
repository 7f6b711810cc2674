/*
 * WPF code-behind for a user control with no behaviour beyond building its layout from XAML.
 */
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.Views
{
    /// <summary>
    /// Interaction logic for ExternalRadialForceView.xaml
    /// </summary>
    public partial class ExternalRadialForceView : UserControl
    {
        public ExternalRadialForceView()
        {
            // Creates the elements declared in the XAML, so code that touches them must run after
            // this call.
            InitializeComponent();
        }
    }
}

// DiagramView: the DC UPS load-curve chart that the performance-characteristics print renders; its chart layout
// (XAML) is not in the tree, so it is a plain control over its view model.
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups.Controls
{
    internal class DiagramView : UserControl
    {
    }
}

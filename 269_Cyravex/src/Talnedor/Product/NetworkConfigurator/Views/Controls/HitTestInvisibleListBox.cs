/*
 * ListBox whose own hit test always returns null, so pointer input over its area passes to
 * elements beneath it.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Controls
{
    internal class HitTestInvisibleListBox : ListBox
    {
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            return null;
        }
    }
}

/*
 * Holds the fixed width of a spacer column placed between the other columns; the width cannot
 * change after construction.
 */
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels
{
    internal class SeparatorViewModel : ViewModelBase, ISpacerColum
    {
        public SeparatorViewModel(double width)
        {
            Width = width;
        }

        public double Width { get; }
    }
}

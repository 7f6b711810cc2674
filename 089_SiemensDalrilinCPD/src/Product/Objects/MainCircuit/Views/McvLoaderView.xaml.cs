/*
 * Code-behind for a WPF user control, excluded from coverage, whose constructor just loads its
 * XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Views
{
    [ExcludeFromCodeCoverage]
    public partial class McvLoaderView : UserControl
    {
        public McvLoaderView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF view, excluded from coverage, whose constructor only loads its XAML
 * layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Views
{
    [ExcludeFromCodeCoverage]
    public partial class AccessoriesConfigureView
    {
        public AccessoriesConfigureView()
        {
            // Generated from the XAML half of this partial class; it creates the declared
            // controls.
            this.InitializeComponent();
        }
    }
}

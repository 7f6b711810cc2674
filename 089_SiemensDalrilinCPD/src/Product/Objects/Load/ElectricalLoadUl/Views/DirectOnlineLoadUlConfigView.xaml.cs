/*
 * WPF user control code-behind with no logic of its own beyond loading its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Views
{
    /// <inheritdoc cref="UserControl" />
    [ExcludeFromCodeCoverage]
    public partial class DirectOnlineLoadUlConfigView : UserControl
    {
        public DirectOnlineLoadUlConfigView()
        {
            // Must run before anything touches named elements declared in the markup.
            InitializeComponent();
        }
    }
}

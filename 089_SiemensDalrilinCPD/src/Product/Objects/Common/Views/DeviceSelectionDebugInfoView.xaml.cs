/*
 * Code-behind for a WPF view with no logic beyond loading its XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Common.Views
{
    [ExcludeFromCodeCoverage]
    public partial class DeviceSelectionDebugInfoView
    {
        public DeviceSelectionDebugInfoView()
        {
            // Builds the controls declared in the XAML half of this partial class.
            InitializeComponent();
        }
    }
}

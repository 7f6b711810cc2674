/*
 * Code-behind for the device port selector control; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Desktop.DQ.UI.Frontend.Views.ConnectionsConfigurator
{
    public partial class DevicePortSelectorView : UserControl
    {
        public DevicePortSelectorView()
        {
            this.InitializeComponent();
        }
    }
}

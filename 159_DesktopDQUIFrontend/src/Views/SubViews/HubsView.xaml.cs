/*
 * Code-behind for the hubs subview; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Desktop.DQ.UI.Frontend.Views.SubViews
{
    public partial class HubsView : UserControl
    {
        public HubsView()
        {
            this.InitializeComponent();
        }
    }
}

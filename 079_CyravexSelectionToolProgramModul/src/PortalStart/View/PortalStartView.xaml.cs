/*
 * Code-behind for a WPF user control; the constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.View
{
    public partial class PortalStartView : UserControl
    {
        public PortalStartView()
        {
            InitializeComponent();
        }
    }
}

/*
 * WPF user control whose content comes entirely from its paired XAML markup.
 */
#nullable enable
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.View
{
    public partial class MyProjectsView : UserControl
    {
        public MyProjectsView()
        {
            // Builds the XAML-defined visual tree before the control is used.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.PubSubEvents;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.View
{
    public partial class PromotionView : UserControl
    {
        public PromotionView()
        {
            // Builds the child elements declared in the XAML; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}

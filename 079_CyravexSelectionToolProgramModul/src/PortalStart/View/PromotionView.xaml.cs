using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.SelectionTool.LogHelper;
using Cyravex.Base.SelectionTool.UserInterface.Event;
using Cyravex.SelectionTool.Program.Modules.PortalStart.Model;
using Cyravex.SelectionTool.Program.Modules.PortalStart.Service;
using Cyravex.SelectionTool.Program.Modules.PortalStart.Utils.Logger;
using Microsoft.Practices.Prism.PubSubEvents;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.View
{
    public partial class PromotionView : UserControl
    {
        /// <summary>
        /// Code-behind does no wiring; the current-tile area and page bar are declared in
        /// PromotionView.xaml and stay empty until filled from elsewhere.
        /// </summary>
        public PromotionView()
        {
            // Must run before any named element is used, since it creates them.
            this.InitializeComponent();
        }
    }
}

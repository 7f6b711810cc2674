// NewGroupView: the popup of the projects page that shows NewGroupViewModel (code-behind and markup missing from the first
// commit; GroupItemViewModel/GhostItemViewModel show it through IPopupService.ShowModal).
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.Projects.Views.Popups
{
    public partial class NewGroupView : PopupControl
    {
        public NewGroupView()
        {
            InitializeComponent();
        }
    }
}

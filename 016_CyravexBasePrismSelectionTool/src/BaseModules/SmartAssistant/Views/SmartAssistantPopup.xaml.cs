/*
 * Code-behind for a popup view built on PopupControl, whose content comes from XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartAssistant.Views
{
    public partial class SmartAssistantPopup : PopupControl
    {
        public SmartAssistantPopup()
        {
            // Builds the XAML-declared elements; named elements are null until this runs.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a PopupControl-based popup whose content is defined only in its XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups
{
    /// <summary>
    /// Interaction logic for AssistantArticlesPopupView.xaml
    /// </summary>
    public partial class AssistantArticlesPopupView : PopupControl 
    {
        public AssistantArticlesPopupView():base()
        {
            // The base constructor runs first, then this call loads the markup.
            InitializeComponent();
        }
    }
}

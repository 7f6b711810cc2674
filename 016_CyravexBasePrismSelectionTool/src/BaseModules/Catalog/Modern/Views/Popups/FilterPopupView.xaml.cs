/*
 * Code-behind for a PopupControl popup whose constructor runs the base setup, then loads its XAML
 * content.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups
{
    /// <summary>
    /// Interaction logic for FilterPopupView.xaml
    /// </summary>
    public partial class FilterPopupView : PopupControl
    {
        public FilterPopupView() : base()
        {
            InitializeComponent();
        }
    }
}

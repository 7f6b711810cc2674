/*
 * Code-behind for a PopupControl whose visual content is defined entirely in its paired XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups
{
    public partial class CatalogPopup : PopupControl
    {
        public CatalogPopup()
        {
            InitializeComponent();
        }
    }
}

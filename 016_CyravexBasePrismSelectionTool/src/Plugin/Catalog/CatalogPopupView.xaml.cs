using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog
{
    /// <summary>
    ///     Interaction logic for CatalogPopupView.xaml
    /// </summary>
    public partial class CatalogPopupView : PopupControl
    {
        #region Constructor

        /// <summary>
        ///     Standard constructor
        /// </summary>
        public CatalogPopupView()
        {
            // Loads the markup from CatalogPopupView.xaml; without this call, nothing declared
            // there is created or applied to the popup.
            InitializeComponent();
        }

        #endregion
    }
}

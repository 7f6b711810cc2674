/*
 * Code-behind for a PopupControl popup whose layout lives in XAML, and whose constructor only
 * loads that markup.
 */
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups
{
    public partial class PackagesView : PopupControl
    {
        #region Constructors

        /// <summary>
        /// Creates a new <seealso cref="PackagesView"/>.
        /// </summary>
        public PackagesView()
        {
            // Named elements in the XAML become usable fields only after this call returns.
            InitializeComponent();
        }
        #endregion
    }
}

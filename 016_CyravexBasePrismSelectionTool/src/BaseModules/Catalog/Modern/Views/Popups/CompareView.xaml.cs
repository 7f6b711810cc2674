/*
 * Code-behind for a PopupControl popup whose constructor only loads the XAML-defined content.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups
{
    public partial class CompareView : PopupControl
    {
        #region Constructors

        /// <summary>
        /// Creates a new <seealso cref="CompareView"/>
        /// </summary>
        public CompareView()
        {
            // Without this call the XAML content is never loaded, and the popup shows nothing.
            InitializeComponent();
        }
        #endregion
    }
}

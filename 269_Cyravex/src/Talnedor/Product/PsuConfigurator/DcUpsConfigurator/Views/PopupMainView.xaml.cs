using System.Windows.Input;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views
{
    public partial class PopupMainView : PopupControl
    {
        public PopupMainView()
        {
            // Needed for designer view don't delete
            this.InitializeComponent();
        }

        /// <summary>
        /// Any mouse press on the popup moves focus to the property panel's last focusable element,
        /// pulling focus from other controls.
        /// </summary>
        private void PopupMainView_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Skipping until PropertyView is loaded avoids the exception the existing comment
            // mentions.
            if (!PropertyView.IsLoaded)
            {
                // Needed to prevent exception before FocusVisualStyle is set.
                return;
            }

            // Needed to set focus for other controls (like Comboboxes)
            PropertyView.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
        }
    }
}

/*
 * Selection popup derived from PopupControl; its code only loads the XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.View.Popups;

/// <summary>
/// Interaction logic for SelectionPopup.xaml
/// </summary>
public partial class SelectionPopup : PopupControl
{
    #region Constructors

    public SelectionPopup()
    {
        // Loads the markup defining this popup's content.
        InitializeComponent();
    }

    #endregion
}

/*
 * Popup view model holding a header and text fixed at construction, so neither needs change
 * notification.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups
{
    internal class PropertyInfoPopUpViewModel : BasePopupViewModel
    {
        public string Header { get; }
        public string Text { get; }

        public PropertyInfoPopUpViewModel(string header, string text)
        {
            Header = header;
            Text = text;
        }
    }
}

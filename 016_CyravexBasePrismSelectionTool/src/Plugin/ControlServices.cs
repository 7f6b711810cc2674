/*
 * Adapts selection-tool services to the plugin-facing IControlServices contract for article
 * popups, support and certificate links, and display prices. Both link openers pass the locale
 * component's current culture to the commercial service. The popup opener turns the footer-button
 * choice into a flag for InformationHelper. Price text is built asynchronously from membership,
 * price-service data and a localized quantity unit, with a shared on-request text as the fallback.
 */
using System.Threading.Tasks;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class ControlServices : IControlServices
    {
        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IPriceService _priceService;
        private readonly IProductService _productService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        public ControlServices(ICommercialService commercialService, ILocaleAppComponent localeAppComponent,
            IProductService productService, ITextAppComponent textAppComponent, IPriceService priceService,
            IDialogService dialogService, IPopupService popupService)
        {
            _commercialService = commercialService;
            _localeAppComponent = localeAppComponent;
            _productService = productService;
            _textAppComponent = textAppComponent;
            _priceService = priceService;
            _dialogService = dialogService;
            _popupService = popupService;
        }

        /// <summary>
        /// Localized text shown instead of a number when no usable price exists; both fallback
        /// branches of GetPriceForDisplayAsync return it.
        /// </summary>
        private string GetUponRequestMessage()
        {
            return _textAppComponent.GetText("Order.MasterView.PrizeOnRequest");
        }

        public void OpenArticlePopup(string mlfb, ArticleDetailsFooterButton footerButton)
        {
            // Only the AddToBasket footer button turns the basket option on; every other enum
            // value passes false.
            InformationHelper.ShowArticlePopup(mlfb, footerButton == ArticleDetailsFooterButton.AddToBasket, _dialogService, _popupService);
        }

        public void OpenCertificateLink(string mlfb)
        {
            _commercialService.OpenCertificateSupportUrl(mlfb, _localeAppComponent.CurrentCulture);
        }

        public void OpenSiosLink(string mlfb)
        {
            _commercialService.OpenSupportUrl(mlfb, _localeAppComponent.CurrentCulture);
        }

        public async Task<string> GetPriceForDisplayAsync(string mlfb, int quantity)
        {
            // Non-members get null, and the price service is not called at all.
            if (!_commercialService.IsMember())
            {
                return null;
            }

            var priceInformation = await _priceService.GetPriceInformation(mlfb);

            // A missing price response and a null or zero price give the same result, so a price
            // of 0 is never displayed; for example Price 0 returns the on-request text.
            if (!priceInformation.PriceDateReceived)
            {
                return GetUponRequestMessage();
            }

            if (priceInformation.Price == null || priceInformation.Price == 0)
            {
                return GetUponRequestMessage();
            }

            var quantityUnitDescription = OrderQuantityHelper.GetLocalizedQuantityUnit(mlfb, true, _productService, _textAppComponent);
             
            // The price part comes from the price information object's own string conversion, and
            // Trim removes leading and trailing whitespace from the combined text.
            return $"{priceInformation} / {quantityUnitDescription}".Trim();
        }
    }
}

/*
 * Exposes an article's price text, quantity unit and price visibility as bindable properties,
 * raising PropertyChanged when they change. The constructor resolves its services from the service
 * locator, subscribes to culture changes and starts a background price lookup. When the lookup
 * finishes, the result is stored and all three properties are re-announced. Until then, PriceText
 * is empty and ShowPrice is false.
 */
using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Plugin
{
    [PublicAPI]
    public class ArticlePrice : INotifyPropertyChanged
    {
        readonly string _mlfb;
        readonly IPriceService _priceService;
        readonly IProductService _productService;
        /// <summary>
        /// Stays null until the background lookup completes, and stays null for good if the article
        /// identifier is blank.
        /// </summary>
        PriceInformation _priceInformation;
        int _quantity;
        readonly ITextProvider<string> _textAppComponent;


        public ArticlePrice(string mlfb, int quantity)
        {
            _mlfb = mlfb;
            _quantity = quantity;
            _priceInformation = null;
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            _textAppComponent = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _priceService = ServiceLocator.Current.GetInstance<IPriceService>();
            // A culture change alters both the number formatting and the localized unit text, so
            // the affected properties are re-announced.
            CultureChangedWeakManager.AddHandler(localeAppComponent, OnCultureChanged);

            // Runs last, so every service the lookup and its continuation use is already assigned.
            UpdateArticlePrice();
        }

        public string PriceText
        {
            get
            {
                if (_priceInformation == null || !_priceInformation.PriceDateReceived)
                {
                    return string.Empty;
                }

                // F2 uses the current culture, so a price of 12.5 in "EUR" reads "12.50 EUR" (or
                // "12,50 EUR" under a comma-decimal culture). Trim drops the trailing space when
                // Currency is empty.
                return $"{_priceInformation.Price:F2} {_priceInformation.Currency}".Trim();
            }
        }

        public string QuantityUnit
        {
            get
            {
                // A quantity of 0 or 1 asks for the singular unit text, and 2 or more asks for the
                // plural.
                bool singular = _quantity <= 1;
                return OrderQuantityHelper.GetLocalizedQuantityUnit(_mlfb, singular, _productService, _textAppComponent);
            }
        }

        public bool ShowPrice
        {
            get
            {
                if (_priceInformation == null || !_priceInformation.PriceDateReceived)
                {
                    return false;
                }

                return _priceInformation.PriceDateReceived;
            }
        }

        void OnCultureChanged(object sender, CultureEventArgs e)
        {
            OnPropertyChanged(nameof(PriceText));
            OnPropertyChanged(nameof(QuantityUnit));
        }

        void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        void UpdateArticlePrice()
        {
            // A blank identifier skips the lookup, so the price properties keep their empty and
            // false values.
            if (string.IsNullOrWhiteSpace(_mlfb))
            {
                return;
            }
            Task.Run(() => { return _priceService.GetPriceInformation(_mlfb); }) //NOSONAR
                .ContinueWith(UpdateArticlePriceCompleted);
        }

        void UpdateArticlePriceCompleted(Task<PriceInformation> obj)
        {
            // Result is read inside the continuation, so the lookup has already finished and this
            // does not block.
            _priceInformation = obj.Result;

            OnPropertyChanged(nameof(PriceText));
            OnPropertyChanged(nameof(ShowPrice));
            OnPropertyChanged(nameof(QuantityUnit));
        }

        public void UpdateQuantity(int quantity)
        {
            _quantity = quantity;
            // Only the unit text depends on quantity, so the price properties are not
            // re-announced.
            OnPropertyChanged(nameof(QuantityUnit));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

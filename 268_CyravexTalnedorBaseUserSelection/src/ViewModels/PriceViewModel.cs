/*
 * Holds the price of one article, identified by Mlfb, in a given quantity. It keeps that price
 * current by subscribing to the core's PricesUpdated and PricesVisibilityChanged events, which
 * Reset unsubscribes. OnPricesUpdated asks the core for the article's price conditions and handles
 * three cases: no conditions, price not found, and a found price computed for Count.
 * PriceAvailable and TotalPrice both derive from the stored display string, and TotalPrice falls
 * back to an on-demand text when that string is empty.
 */
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public class PriceViewModel : ViewModelBase
    {
        public readonly IUserSelectionConfiguratorCore _core;
        private string _currency;
        private double _price;
        private string _totalPrice;

        public PriceViewModel(IUserSelectionConfiguratorCore core, string mlfb, int count, PreviewDevice device)
        {
            _core = core;
            Mlfb = mlfb;
            Count = count;
            Device = device;

            // Runs before subscribing so the view model starts with whatever prices the core
            // already has.
            OnPricesUpdated();

            // The core keeps this object reachable through these handlers until Reset removes
            // them.
            _core.PricesUpdated += OnPricesUpdated;
            _core.PricesVisibilityChanged += OnPricesVisibilityChanged;
        }

        /// <summary>
        /// Reports false when there is no core, instead of throwing.
        /// </summary>
        public bool ShowPrice => _core?.CanGetPrices ?? false;

        public int Count { get; }
        public string Currency
        {
            get
            {
                return _currency;
            }
            private set
            {
                if (value == _currency)
                {
                    return;
                }
                _currency = value;
                RaisePropertyChanged(nameof(Currency));
            }
        }

        public PreviewDevice Device { get; }

        public string Mlfb { get; }

        public double Price
        {
            get
            {
                return _price;
            }
            private set
            {
                if (value.Equals(_price))
                {
                    return;
                }
                _price = value;
                RaisePropertyChanged(nameof(Price));
            }
        }
        public bool PriceAvailable
        {
            get
            {
                // Reads the raw field, not the TotalPrice getter, so the on-demand fallback text
                // never counts as an available price.
                return !string.IsNullOrEmpty(_totalPrice);
            }
        }

        public virtual string ExportQuantityText => null;

        public string TotalPrice
        {
            get
            {
                // A null or empty stored string means no conditions exist, and the localized
                // on-demand text is shown instead.
                return string.IsNullOrEmpty(_totalPrice) ? _core.TextAppComponent.GetText("PlantConfigurator.Result.OnDemand") : _totalPrice;
            }
            private set
            {
                if (value == _totalPrice)
                {
                    return;
                }
                _totalPrice = value;
                RaisePropertyChanged(nameof(TotalPrice));
            }
        }
        /// <summary>
        /// Only the found-price branch of OnPricesUpdated writes this, and setting it raises no
        /// notification.
        /// </summary>
        public PriceMode PriceMode { get; set; }

        private void OnPricesUpdated()
        {
            var conditions = _core.GetPrice(Mlfb);

            // Only the display string is cleared here; Price, Currency and PriceMode keep their
            // earlier values.
            if (conditions == null)
            {
                TotalPrice = null;
                return;
            }

            if (!conditions.PriceFound)
            {
                // The not-found text is non-empty, so PriceAvailable becomes true here, and Price
                // and Currency are cleared so no earlier values remain.
                Price = 0;
                Currency = null;
                TotalPrice = _core.TextAppComponent.GetText("Order.MasterView.PriceNotFound");
                return;
            }

            Currency = conditions.Currency;
            // Count is passed so the conditions object computes the price for the whole quantity.
            // Each setter below raises its own notification, so a listening PreviewDeviceViewModel
            // recomputes after each one; its last recompute, after Price, sees the new currency,
            // text and price.
            var price = conditions.GetPrice(Count);
            TotalPrice = CurrencyHelper.GetDisplayedPrize(conditions.Currency, price, false, false, false);
            Price = price;
            PriceMode = conditions.PriceMode;

        }
        /// <summary>
        /// Only re-announces ShowPrice; no prices are fetched again.
        /// </summary>
        private void OnPricesVisibilityChanged()
        {
            RaisePropertyChanged(nameof(ShowPrice));
        }
        public override void Reset()
        {
            _core.PricesUpdated -= OnPricesUpdated;
            _core.PricesVisibilityChanged -= OnPricesVisibilityChanged;

            base.Reset();
        }
    }
}

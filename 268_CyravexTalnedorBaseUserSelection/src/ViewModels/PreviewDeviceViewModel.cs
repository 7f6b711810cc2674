/*
 * Wraps one preview device for display, building a PriceViewModel for each of its articles, sorted
 * by Mlfb, and keeping a total price and a price mode in step with them. Every PropertyChanged
 * from any article goes to OnPricesUpdated, which recomputes both values from the whole list.
 * Reset detaches these handlers and resets each article before the base reset runs, so the
 * articles stop receiving core events.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public class PreviewDeviceViewModel : ViewModelBase
    {
        private readonly IUserSelectionConfiguratorCore _core;
        private string _totalPrice;
        private bool _totalPriceAvailable;

        public PreviewDeviceViewModel(PreviewDevice previewDevice, IUserSelectionConfiguratorCore core)
        {
            _core = core;
            // Select is lazy, so each PriceViewModel is created once, when the
            // ObservableCollection below copies the sorted sequence.
            var articles = previewDevice.Articles.Select(article => new PriceViewModel(_core, article.Mlfb, article.Count, previewDevice));
            articles = articles.OrderBy(article => article.Mlfb);

            Articles = new ObservableCollection<PriceViewModel>(articles);
            foreach (var priceViewModel in Articles)
            {
                // These subscriptions are undone only in Reset.
                priceViewModel.PropertyChanged += OnPricesUpdated;
            }

            DeviceType = previewDevice.DeviceType;
            DeviceName = previewDevice.DeviceName;
            ParentName = previewDevice.ParentName;

            // The initial total uses the prices each article already loaded in its own
            // constructor.
            SetTotalPrice();
            SetPriceMode();
        }

        public ObservableCollection<PriceViewModel> Articles { get; }
        public string DeviceName { get; private set; }
        public string DeviceType { get; private set; }
        public bool HasParentName => !string.IsNullOrEmpty(ParentName);
        public string ParentName { get; }
        public bool ShowPrices => _core.CanGetPrices;
        public PriceMode? PriceMode { get; private set; }

        public string TotalPrice
        {
            get
            {
                return _totalPrice;
            }
            private set
            {
                // Unchanged totals raise no notification, which matters because the recompute runs
                // on every article property change.
                if (value.Equals(_totalPrice))
                {
                    return;
                }
                _totalPrice = value;
                RaisePropertyChanged(nameof(TotalPrice));
            }
        }

        public bool TotalPriceAvailable
        {
            get
            {
                return _totalPriceAvailable;
            }
            private set
            {
                if (value.Equals(_totalPriceAvailable))
                {
                    return;
                }
                _totalPriceAvailable = value;
                RaisePropertyChanged(nameof(TotalPriceAvailable));
            }
        }

        private void OnPricesUpdated(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            SetTotalPrice();
            SetPriceMode();
        }

        public override void Reset()
        {
            foreach (var priceViewModel in Articles)
            {
                priceViewModel.PropertyChanged -= OnPricesUpdated;
                priceViewModel.Reset();
            }
            base.Reset();
        }

        private void SetTotalPrice()
        {
            // A total is shown only when every article reports a price and all articles share one
            // currency. For example, EUR articles at 10 and 15 give a EUR total of 25. Adding a
            // USD article gives two currency groups and clears the total.
            var priceNotFound = Articles.Any(article => !article.PriceAvailable);

            var priceModelArticlesList = Articles.GroupBy(article => article.Currency).ToList();
            // considerReducedPrices is true when there are no currency groups at all (no articles)
            // or more than one currency.
            var considerReducedPrices = !priceModelArticlesList.Any() || priceModelArticlesList.Count > 1;

            if (priceNotFound || considerReducedPrices)
            {
                // An empty string rather than null, so the Equals check in the setter can be
                // called on the next update.
                TotalPrice = string.Empty;
                TotalPriceAvailable = false;
                return;
            }

            TotalPrice = CurrencyHelper.GetDisplayedPrize(priceModelArticlesList.First().Key, Articles.Sum(article => article.Price));
            TotalPriceAvailable = true;
        }

        private void SetPriceMode()
        {
            // Takes the mode from the first article only; it is null when the device has no
            // articles.
            PriceMode = Articles.FirstOrDefault()?.PriceMode;
        }
    }
}

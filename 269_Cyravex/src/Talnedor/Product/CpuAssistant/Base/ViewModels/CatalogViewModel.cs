/*
 * Builds one item view model per distinct catalog article from the core, tracks which items are
 * marked for comparison, and drives the compare popup from those marks. Each item's
 * PropertyChanged is routed to OnCatalogItemChanged, so a change of IsCompareItem re-raises
 * ShowCompareBar. When the core reports a device change, the whole list is reset and rebuilt.
 * Reset detaches from the core and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels
{
    /// <summary>
    /// A view model that serves as the catalog area of the assistant. 
    /// It contains all catalog articles.
    /// </summary>
    internal class CatalogViewModel : ViewModelBase
    {
        private readonly ICpuAssistantCore _core;
        private FastObservableCollection<CatalogItemViewModel> _catalogItems;
        private readonly IDialogService _dialogService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;

        public CatalogViewModel(ICpuAssistantCore core, IDialogService dialogService, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
        {
            _core = core;

            LoadCatalog();

            OpenCompareCommand = new DelegateCommand(OnOpenCompareCommandExecute);

            _dialogService = dialogService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            // The subscription is removed again in Reset; until then the core holds a reference to
            // this instance and rebuilds its catalog on every device change.
            _core.DeviceChangedAsync += OnDeviceChangedAsync;
        }

        /// <summary>
        /// Holds the catalog items
        /// </summary>
        public FastObservableCollection<CatalogItemViewModel> CatalogItems =>
            _catalogItems ??= new FastObservableCollection<CatalogItemViewModel>();
        public DelegateCommand OpenCompareCommand { get; set; }

        /// <summary>
        /// Shows / hides the compare bar at the bottom of the window
        /// </summary>
        public bool ShowCompareBar
        {
            // The bar is shown only when at least two items are marked, so with one marked item
            // the getter returns false.
            get => CatalogItems.Count(item => item.IsCompareItem) > 1;
            set
            {
                // Setting false unmarks every item. Setting true changes no item and only raises
                // the notification, so visibility still follows the count of marked items.
                if (!value) CatalogItems.ForEach(item => item.IsCompareItem = false);

                OnPropertyChanged(nameof(ShowCompareBar));
            }
        }

        /// <summary>
        /// Creates catalog item viewmodels for each given catalog item.
        /// </summary>
        /// <param name="catalogItems">Catalog items.</param>
        private void ConvertCatalogItems(IEnumerable<ICatalogItem> catalogItems)
        {
            // Adds are batched with collection events suppressed. A single CatalogItems property
            // change is raised afterwards so bindings read the new list as a whole.
            using (CatalogItems.SuppressEvents())
            {
                foreach (var currentItem in catalogItems)
                {
                    var item = new CatalogItemViewModel(currentItem, _core, _dialogService);
                    // Each item is subscribed here and unsubscribed in ResetCatalog, which keeps
                    // one handler per item across rebuilds.
                    item.PropertyChanged += OnCatalogItemChanged;

                    CatalogItems.Add(item);
                }
            }

            OnPropertyChanged(nameof(CatalogItems));
        }

        private void LoadCatalog()
        {
            // DistinctBy keeps the first catalog entry for each Mlfb, so two entries sharing an
            // Mlfb yield a single item view model.
            var catalog = _core.GetCatalog().DistinctBy(item => item.Mlfb);
            ConvertCatalogItems(catalog);
        }

        private void OnCatalogItemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsCompareItem matters, and any other property change of an item is ignored.
            if (sender is not CatalogItemViewModel catalogItem) return;

            if (e.PropertyName == nameof(CatalogItemViewModel.IsCompareItem))
            {
                OnPropertyChanged(nameof(ShowCompareBar));
            }
        }
        private Task OnDeviceChangedAsync(IEnumerable<AssistantChangedNotification<Device>> changedNotifications)
        {
            // The notifications are not inspected, so any device change triggers a full rebuild.
            // The rebuild runs synchronously, which is why a completed task is returned.
            UpdateCatalog();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the compare popup.
        /// </summary>
        private void OnOpenCompareCommandExecute()
        {
            // The compare view model gets only the marked articles. The using declaration disposes
            // it once the modal popup has closed.
            using var model = new CompareViewModel(CatalogItems.Where(item => item.IsCompareItem).Select(item => item.CatalogItem), _core.DialogService, _core.PopupService, _textProvider, _commercialService, _technicalCompareService);
            var result = _core.PopupService?.ShowModal<CompareView>(model);
            // A missing popup service gives a null result, which fails this pattern just like a
            // cancelled popup, so nothing happens.
            if (result is not {ResultState: PopupCloseStates.Accepted})
            {
                return;
            }

            if (result.ResultInfos is not ICatalogItem catalogItem)
            {
                return;
            }

            // ICatalogItem is an interface, so == compares references, and the returned article
            // must be the same instance that was passed into the compare view model.
            var newItem = CatalogItems.FirstOrDefault(item => item.CatalogItem == catalogItem);
            if (newItem == null)
            {
                return;
            }

            // The chosen article becomes selected, and the ShowCompareBar setter then clears all
            // compare marks.
            newItem.IsSelected = true;
            ShowCompareBar = false;
        }

        public override void Reset()
        {
            base.Reset();
            if (_core != null)
            {
                _core.DeviceChangedAsync -= OnDeviceChangedAsync;
            }

            ResetCatalog();
        }

        /// <summary>
        /// Resets the catalog.
        /// </summary>
        private void ResetCatalog()
        {
            using (CatalogItems.SuppressEvents())
            {
                // Handlers are detached before each item is reset and before the list is cleared,
                // so removed items no longer feed ShowCompareBar.
                foreach (var item in CatalogItems)
                {
                    item.PropertyChanged -= OnCatalogItemChanged;
                    item.Reset();
                }

                CatalogItems.Clear();
            }
        }

        /// <summary>
        /// Updates the CatalogItems
        /// </summary>
        private void UpdateCatalog()
        {
            // The old items are unsubscribed and removed first, otherwise LoadCatalog would append
            // a second set of items to the existing list.
            ResetCatalog();
            LoadCatalog();
        }
    }
}

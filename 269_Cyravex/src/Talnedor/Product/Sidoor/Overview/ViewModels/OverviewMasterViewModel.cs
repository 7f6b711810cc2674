/*
 * View model for the Sidoor overview that lists the slots of the selected device's first rack as
 * ItemViewModel entries and keeps their prices in step with the mall connection. Refresh stops
 * early when there is no device or no module. Otherwise it subscribes to MallConnectionChanged,
 * rebuilds the slot list and loads prices once. Loading prices flattens the item tree, then either
 * fetches commercial data and matches it by article number when signed in, or clears prices when
 * signed out. Reset unsubscribes, resets each item and clears the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Shared;
using Cyravex.Talnedor.Product.Sidoor.Core;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.Sidoor.Overview.ViewModels
{
    internal class OverviewMasterViewModel : ModuleViewModelBase
    {
        private readonly ICommercialService _commercialService;
        private readonly IServiceContainer _services;
        private readonly IDeviceSelector _deviceSelector;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;

        public OverviewMasterViewModel(IServiceContainer services, ICommercialService commercialService, IDialogService dialogService, IPopupService popupService) : base(ApplicationModuleName, null, null)
        {
            _services = services;
            _commercialService = commercialService;
            _dialogService = dialogService;
            _popupService = popupService;
            // Builds its own DeviceSelector from the container's state client and graph instead of
            // using the container's DeviceSelector property.
            _deviceSelector = new DeviceSelector(services.BusinessStateMachineClient, services.SolutionGraph);
            // CanExecute is false for a null item, so the popup never receives a null article.
            ShowInfoCommand = new DelegateCommand<ItemViewModel>(OnShowInfoCommandExecute, item => item != null);
        }

        public const string ApplicationModuleName = "SidoorOverview";

        public ObservableCollection<ItemViewModel> ComponentsSlots { get; } = new ObservableCollection<ItemViewModel>();
        public DelegateCommand<ItemViewModel> ShowInfoCommand { get; }

        private bool IsDeviceEmpty()
        {
            var device = _deviceSelector.GetSelectedDevice();

            return device == null || !device.GetArticlesAll<Module>(_services.SolutionGraph).Any();
        }

        /// <summary>
        /// Declared async void so it can act as the event handler; the whole body sits inside try,
        /// so failures from the fetch are logged instead of escaping.
        /// </summary>
        private async void OnMallConnectionChanged()
        {
            try
            {
                // BreadthFlatten also visits nested Children; only non-empty items take part, so
                // empty slots keep whatever price they already show.
                var articles = ComponentsSlots
                    .BreadthFlatten(item => item.Children)
                    .Where(item => 
                        item.IsEmpty == false)
                    .ToList();

                if(_commercialService.IsSignedInToMall())
                {
                    var articleNumbers = articles
                        .Select(item => item.Articlenumber)
                        .ToList();

                    var retrievedCommercialData = await _commercialService.GetCommercialDataAsync(articleNumbers);
                    var commercialData = retrievedCommercialData.ToList();

                    UpdatePrices(commercialData, articles);
                }
                else
                {
                    articles.ForEach(article => article.UpdatePrice(null));
                }
            }
            catch (Exception e)
            {
                GLog.Error(e);
            }
        }

        private void OnShowInfoCommandExecute(ItemViewModel item) =>
            InformationHelper.ShowArticlePopup(item.Articlenumber, _dialogService, _popupService);

        public override void Refresh()
        {
            base.Refresh();

            if (IsDeviceEmpty())
            {
                return;
            }

            // The subscription is made only after the empty check passes, so an empty device gets
            // no price updates.
            _commercialService.MallConnectionChanged += OnMallConnectionChanged;

            ReloadItemViewModel();
            OnMallConnectionChanged();
        }

        public void ReloadItemViewModel()
        {
            // Expects a selected device; Refresh calls this only after IsDeviceEmpty has found
            // one.
            var selectedRack = _deviceSelector.GetSelectedDevice().GetArticlesAll<Rack>(_services.SolutionGraph).FirstOrDefault();

            // With no rack, the current list stays in place, because the clear comes after this
            // return.
            if(selectedRack == null)
                return;

            ComponentsSlots.Clear();

            foreach(var slot in selectedRack.GetSlots(_services.SolutionGraph))
            {
                var viewModel = new ItemViewModel(slot, _services);
                ComponentsSlots.Add(viewModel);
            }
        }

        public override void Reset()
        {
            base.Reset();

            _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
            ComponentsSlots.ForEach(componentSlot => componentSlot.Reset());
            ComponentsSlots.Clear();
        }

        private void UpdatePrices(System.Collections.Generic.ICollection<CommercialData> commercialData, System.Collections.Generic.IEnumerable<ItemViewModel> components)
        {
            foreach(var component in components)
            {
                // Takes the first entry whose Mlfb equals the article number. Items without a
                // match keep their previous price: with data only for A, items A and B update A
                // alone.
                var result = commercialData.FirstOrDefault(data => data.Mlfb == component.Articlenumber);

                if(result != null)
                {
                    component.UpdatePrice(result);
                }
            }
        }

    }
}

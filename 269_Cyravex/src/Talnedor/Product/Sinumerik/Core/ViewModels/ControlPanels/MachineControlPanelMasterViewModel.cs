/*
 * Keeps three lists of machine control panels: every panel offered for the selected motion
 * controller, the subset matching the search text, and the panels already configured, which mirror
 * the Items of the control panel model from the update handler. The add, edit, duplicate and
 * delete commands each fetch that model, change its Items and pass it back through
 * TransactionCompleted. Adding and editing first show an accessory selection popup when the panel
 * type has accessory filters, then keep only the accessories whose Count is above zero. Update and
 * UpdatedExternally rebuild the configured list first and the available list second. So each
 * configured entry takes its accessory flag from the Items of the previous load.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Views;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.ControlPanels
{
    internal class MachineControlPanelMasterViewModel : MasterViewModelBase, IUpdatingViewModel
    {
        private readonly IUpdateHandler _updateHandler;
        private readonly IPopupService _popupService;
        private readonly ISinumerikPopupService _sinumerikPopupService;
        private readonly IDialogService _dialogService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ISinumerikSearchTextProvider _provider;
        private ArticleListMode _articleListMode;
        private readonly int _maxPanels;
        private string _searchText;
        private readonly CatalogDataProviderBase _dataProvider;
        private readonly ILocalizationService _localization;

        public ICommand DeleteConfiguredPanelCommand { get; }
        public ICommand DuplicateConfiguredPanelCommand { get; }
        public ICommand EditPanelCommand { get; }
        public ICommand SelectArticleCommand { get; }
        public ICommand ShowInfoCommand { get; }
        public ICommand ToggleComparisonModeCommand { get; }
        public ICommand CompareSelectedItemsCommand { get; }

        /// <summary>
        /// Stays true while fewer panels are configured than the limit; for example, with a limit
        /// of 2 and two configured panels it is false. The change is announced only from
        /// LoadConfiguredMachineControlPanels.
        /// </summary>
        public bool CanAddControlPanel => ConfiguredItems.Count < _maxPanels;

        public bool BlockUpdates { get; set; }

        public string HeaderText { get; set; }

        public FastObservableCollection<ControlPanelItemViewModel> Items { get; } = new();

        public FastObservableCollection<ControlPanelItemViewModel> FilteredItems { get; } = new();

        public FastObservableCollection<ControlPanelItemViewModel> ConfiguredItems { get; } = new();

        public MachineControlPanelMasterViewModel(
            CatalogDataProviderBase dataProvider,
            IUpdateHandler updateHandler,
            IPopupService popupService,
            ISinumerikPopupService sinumerikPopupService,
            ILocalizationService localizationService,
            IDialogService dialogService,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            int maxPanels,
            string headerTextId)
        {
            _dataProvider = dataProvider;
            _localization = localizationService;
            HeaderText = localizationService.GetProgramText(headerTextId).Text;
            _updateHandler = updateHandler;
            _popupService = popupService;
            _sinumerikPopupService = sinumerikPopupService;
            _dialogService = dialogService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _provider = new SinumerikSearchTextProvider(localizationService);
            _maxPanels = maxPanels;
            // The first load passes null instead of a selected controller. ConfiguredItems stays
            // empty until Update or UpdatedExternally runs.
            Items.AddRange(dataProvider
                .GetMachineControlPanelFilters(null)
                .Select(mcp => new ControlPanelItemViewModel(_localization, new ControlPanelItem(mcp), mcp.AccessoryFilters.Count > 0, _dialogService, _popupService)));
            SelectArticleCommand = new DelegateCommand<ControlPanelItemViewModel>(AddNewPanel);
            ShowInfoCommand = new DelegateCommand<ControlPanelItemViewModel>(ShowControlPanelInfo);
            EditPanelCommand = new DelegateCommand<ControlPanelItemViewModel>(EditPanel);
            DeleteConfiguredPanelCommand = new DelegateCommand<ControlPanelItemViewModel>(DeleteConfiguredPanel);
            DuplicateConfiguredPanelCommand = new DelegateCommand<ControlPanelItemViewModel>(DuplicateConfiguredPanel);
            ArticleListMode = ArticleListMode.SingleSelection;
            ToggleComparisonModeCommand = new DelegateCommand(ToggleComparisonMode);
            CompareSelectedItemsCommand = new DelegateCommand(CompareSelectedPeriphery);
            // Fills FilteredItems once so the list is not empty before any search text is typed.
            UpdateFilteredItems();
        }

        public string SearchText
        {
            // Null is returned as an empty string, so FilterItems never gets a null search text.
            get { return _searchText ?? string.Empty; }
            set
            {
                // Setting the same text again skips the refilter and the notification.
                if (_searchText == value)
                {
                    return;
                }

                _searchText = value;
                UpdateFilteredItems();
                // FilteredItems is refilled in place, so the notification is raised by name to
                // refresh bindings.
                OnPropertyChanged(nameof(FilteredItems));
            }
        }

        public ArticleListMode ArticleListMode
        {
            get { return _articleListMode; }
            set
            {
                // No equality check here, so setting the same mode still raises the notification.
                _articleListMode = value;
                OnPropertyChanged(nameof(ArticleListMode));
            }
        }

        private void AddNewPanel(ControlPanelItemViewModel controlPanelItemViewModel)
        {
            // AddNewPanel does nothing once the limit is reached; EditPanel has no such guard
            // because it replaces an existing entry.
            if (!CanAddControlPanel)
            {
                return;
            }

            var controlPanelAccessories = new List<ArticleListItemViewModel>();

            // Accessory filters are gathered from every available item with the same Mlfb, so
            // duplicate entries in Items would each add their filters.
            foreach (var accessoryFilter in Items
                .Where(cpf => cpf.Mlfb.Equals(controlPanelItemViewModel.Mlfb))
                .SelectMany(cpf => cpf.ControlPanelItem.MachineControlPanelFilter.AccessoryFilters))
            {
                var accessoryItem = new AccessoryItem(accessoryFilter);
                var controlPanelAccessoryViewModel = new SinumerikOne.ControlPanels.ViewModels.ControlPanelAccessoryViewModel(_localization, accessoryItem);
                controlPanelAccessories.Add(controlPanelAccessoryViewModel);
            }

            // A fresh id means PersistPanelToModel finds nothing to replace and appends a new
            // entry.
            var newItemId = Guid.NewGuid();
            ConfigureAccessoriesInCatalogPopup(newItemId, controlPanelItemViewModel, controlPanelAccessories);
        }

        private void ConfigureAccessoriesInCatalogPopup(Guid itemId, ControlPanelItemViewModel controlPanelItemViewModel, List<ArticleListItemViewModel> controlPanelAccessories)
        {
            // The model is fetched before the popup, but if the popup is cancelled it is never
            // handed back, so it stays unchanged.
            var model = _updateHandler.GetControlPanelModel();

            // A panel with no accessory filters skips the popup and is saved with an empty
            // accessory list.
            if (controlPanelAccessories.Count > 0)
            {
                AccessorySelectionPopupControlViewModel controlViewModel = new AccessorySelectionPopupControlViewModel(controlPanelAccessories, _dialogService, _popupService);
                var popupResult = _popupService?.ShowModal<AccessorySelectionPopupControl>(controlViewModel, null);
                // The popup is skipped when _popupService is null, and a null result is not
                // treated as a cancel, so saving goes on in that case.
                if (popupResult is not null && popupResult.ResultState == PopupCloseStates.Cancel)
                {
                    return;
                }
            }

            // Counts are read back from the same view models that were passed to the popup. Those
            // with Count 0 are dropped, so 0, 2 and 1 keep only the last two.
            List<ControlPanelAccessoryModel> accessories = new List<ControlPanelAccessoryModel>(
                controlPanelAccessories
                    .Where(cpa => cpa.Count > 0)
                    .Select(cpa => new ControlPanelAccessoryModel { Mlfb = cpa.Mlfb, Count = cpa.Count })
                );

            // For an edit the existing id is reused, so the old entry is removed and the new one
            // is appended in its place.
            PersistPanelToModel(itemId, model, controlPanelItemViewModel.ControlPanelItem.MachineControlPanelFilter, accessories);
            _updateHandler.TransactionCompleted(model);
        }

        private void DeleteConfiguredPanel(ControlPanelItemViewModel controlPanelItemViewModel)
        {
            // The model is not changed unless the user confirms the delete warning.
            if (!_sinumerikPopupService.RequestDeleteAcknowledgement(nameof(Texts.SinumerikDeleteControlPanelWarning)))
            {
                return;
            }

            var model = _updateHandler.GetControlPanelModel();
            // Only the model is changed here; ConfiguredItems is not touched by this method.
            model.Items.RemoveAll(it => it.Id == controlPanelItemViewModel.Id);
            _updateHandler.TransactionCompleted(model);
        }

        private void DuplicateConfiguredPanel(ControlPanelItemViewModel controlPanelItemViewModel)
        {
            var model = _updateHandler.GetControlPanelModel();
            // The model is fetched even when the limit blocks the duplicate. In that case it is
            // not passed back.
            if (!CanAddControlPanel)
            {
                return;
            }
            var controlPanelItem = model.Items.Find(item => item.Id == controlPanelItemViewModel.Id);
            if (controlPanelItem == null)
            {
                return;
            }
            // The accessories are copied into new objects, so the duplicate and the original do
            // not share accessory instances. The panel type comes from the view model and the
            // accessories from the model entry.
            PersistPanelToModel(Guid.NewGuid(), model, controlPanelItemViewModel.ControlPanelItem.MachineControlPanelFilter, controlPanelItem.Accessories.Select((controlPanelAccessoryModel) =>
                    new ControlPanelAccessoryModel { Mlfb = controlPanelAccessoryModel.Mlfb, Count = controlPanelAccessoryModel.Count }).ToList());
            _updateHandler.TransactionCompleted(model);
        }

        private void EditPanel(ControlPanelItemViewModel controlPanelItemViewModel)
        {
            var model = _updateHandler.GetControlPanelModel();
            var controlPanelAccessories = new List<ArticleListItemViewModel>();

            IEnumerable<MachineControlPanelAccessoryFilter> machineControlPanelAccessoryFilters = Items
                .Where((cpf) => cpf.Mlfb.Equals(controlPanelItemViewModel.Mlfb))
                .SelectMany((cpf) => cpf.ControlPanelItem.MachineControlPanelFilter.AccessoryFilters);

            // Gathers the accessories saved under this panel's id, so the popup can open with the
            // current choices.
            List<ControlPanelAccessoryModel> accessories = model.Items
                .Where((controlPanelItem) => controlPanelItem.Id.Equals(controlPanelItemViewModel.Id))
                .SelectMany((item) => item.Accessories)
                .ToList();

            foreach (var accessoryFilter in machineControlPanelAccessoryFilters)
            {
                var accessoryItem = new AccessoryItem(accessoryFilter);
                var controlPanelAccessoryViewModel = new SinumerikOne.ControlPanels.ViewModels.ControlPanelAccessoryViewModel(_localization, accessoryItem);
                // A saved Count of 1 is shown as a selection, and any other count is set as a
                // number; a saved Count of 3 becomes Count 3. Saved accessories with no matching
                // filter get no view model. They are therefore lost when the edit is saved.
                var configuredControlPanelAccessory = accessories.FirstOrDefault(asd => asd.Mlfb.Equals(accessoryFilter.Mlfb));
                if (configuredControlPanelAccessory != null)
                {
                    if (configuredControlPanelAccessory.Count == 1)
                    {
                        controlPanelAccessoryViewModel.IsSelected = true;
                    }
                    else
                    {
                        controlPanelAccessoryViewModel.Count = configuredControlPanelAccessory.Count;
                    }
                }

                controlPanelAccessories.Add(controlPanelAccessoryViewModel);
            }

            ConfigureAccessoriesInCatalogPopup(controlPanelItemViewModel.Id, controlPanelItemViewModel, controlPanelAccessories);
        }

        private void ToggleComparisonMode()
        {
            // Any mode other than SingleSelection switches back to SingleSelection.
            ArticleListMode = ArticleListMode == ArticleListMode.SingleSelection ? ArticleListMode.TechnicalComparison : ArticleListMode.SingleSelection;
        }

        private void CompareSelectedPeriphery()
        {
            // Only the available items marked IsSelected are compared, each wrapped with fixed
            // catalog values.
            var csvm = new CompareWrapperViewModel(
                Items.Where(c => c.IsSelected).Select(c => new CatalogItem(c.Mlfb, c.Text.Name, "M", "Article", null, true)),
                _dialogService,
                _popupService,
                _textProvider,
                _commercialService,
                _technicalCompareService);

            _sinumerikPopupService.ShowArticleComparison(csvm);
            // The wrapper is disposed after ShowArticleComparison returns.
            csvm.Dispose();
        }

        private void LoadConfiguredMachineControlPanels()
        {
            var model = _updateHandler.GetControlPanelModel();
            // The list is rebuilt from scratch, so it always follows the order of model.Items.
            ConfiguredItems.Clear();

            foreach (var controlPanelModelItem in model.Items)
            {
                // First throws when no available item has the configured Mlfb, so Items must
                // already hold each configured panel type.
                var accessoriesAvailables = Items.First(cpf => cpf.Mlfb.Equals(controlPanelModelItem.Mlfb)).AccessoriesAvailable;
                ConfiguredItems.Add(new ControlPanelItemViewModel(controlPanelModelItem.Id, controlPanelModelItem, accessoriesAvailables, _dialogService, _popupService, _localization));
            }

            OnPropertyChanged(nameof(CanAddControlPanel));
        }

        private void LoadAvailableMachineControlPanels()
        {
            // The available panels depend on the controller chosen in the motion controller model.
            string selectedMotionController = _updateHandler.GetMotionControllerModel().SelectedController;
            Items.Clear();
            Items.AddRange(_dataProvider
                .GetMachineControlPanelFilters(selectedMotionController)
                .Select((mcp) => new ControlPanelItemViewModel(_localization, new ControlPanelItem(mcp), mcp.AccessoryFilters.Count > 0, _dialogService, _popupService)));
            // Items was replaced, so the filter is run again with the SearchText that is still
            // set.
            UpdateFilteredItems();
        }

        private void PersistPanelToModel(Guid itemId, ControlPanelModel model, MachineControlPanelFilter selectedMachineControlPanelFilter, List<ControlPanelAccessoryModel> accessories)
        {
            // Remove the old current item
            model.Items.RemoveAll(it => it.Id == itemId);

            // Remove the old current ItemViewModel
            foreach (ControlPanelItemViewModel removeCpivm in ConfiguredItems.Where(it => it.Id == itemId).ToList())
            {
                // The matches are copied with ToList first, so removing from ConfiguredItems does
                // not change the sequence being walked.
                ConfiguredItems.Remove(removeCpivm);
            }

            // Add / update current item
            var controlPanelModelItemNew =
                    new ControlPanelModelItem
                    {
                        Id = itemId,
                        Mlfb = selectedMachineControlPanelFilter.MachineControlPanel,
                        Accessories = accessories
                    };
            // The entry is appended, so an edited panel moves to the end of model.Items and
            // ConfiguredItems.
            model.Items.Add(controlPanelModelItemNew);

            // Add the updated current ItemViewModel
            ConfiguredItems.Add(
                new ControlPanelItemViewModel(
                    itemId,
                    controlPanelModelItemNew,
                    selectedMachineControlPanelFilter.AccessoryFilters.Count > 0,
                    _dialogService,
                    _popupService,
                    _localization));
        }

        private void ShowControlPanelInfo(ControlPanelItemViewModel controlPanelItemViewModel)
        {
            // Opens the article information popup for the panel's Mlfb.
            InformationHelper.ShowArticlePopup(controlPanelItemViewModel.Mlfb, false, _dialogService, _popupService);
        }

        public override void Update()
        {
            // Update and UpdatedExternally do the same reload.
            UpdatedExternally();
        }

        public override void UpdatedExternally()
        {
            // This order is needed: configured items read AccessoriesAvailable from Items before
            // Items is reloaded for the current controller.
            LoadConfiguredMachineControlPanels();
            LoadAvailableMachineControlPanels();
        }

        protected IEnumerable<string> FilterItems()
        {
            // The filter works on Mlfb strings only and returns the ones that match the search
            // text.
            return new ArticleFilter(_provider).FilterItems(
                Items.Select(v => v.Mlfb),
                SearchText);
        }

        protected virtual void UpdateFilteredItems()
        {
            // A HashSet gives fast lookups. Walking Items keeps its order, and every item whose
            // Mlfb matches is kept, duplicates included.
            var filteredCatalogItems = FilterItems().ToHashSet();
            var filteredItems = Items.Where(v => filteredCatalogItems.Contains(v.Mlfb)).ToList();

            FilteredItems.Clear();
            FilteredItems.AddRange(filteredItems);
        }
    }
}

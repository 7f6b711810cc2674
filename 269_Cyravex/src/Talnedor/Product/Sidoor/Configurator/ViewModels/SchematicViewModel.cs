/*
 * Drives the schematic view of the Sidoor configurator. It shows three fixed component slots
 * (controller, motor, power supply) taken from the SidoorModel, with commands to select, edit,
 * choose accessories for, remove and inspect each slot. Refresh attaches the view model as an
 * observer of the change-tracking manager and builds the slot list; change-tracking notifications
 * then arrive through ObserverSubjectUpdated, which rebuilds it, and Reset detaches and empties
 * it. Selecting a slot forwards the matching slot of the selected device's first rack to the
 * business state machine. Editing opens a modal catalog popup for the slot and writes the chosen
 * article and accessories back into the model.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Views;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.Sidoor.Core.Models;
using Cyravex.Talnedor.Product.Sidoor.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.ViewModels
{
    /// <summary>
    ///     Viewmodel für die Schematicviewansicht im Konfigurator.
    /// </summary>
    class SchematicViewModel : ViewModelBase, IObserver
    {
        /// <summary>
        /// _services supplies the solution graph, business state machine client and product service
        /// used for slot lookup and catalog creation; most other services are stored only to be
        /// handed to CatalogPresenterFactory in ShowCatalog.
        /// </summary>
        private readonly IServiceContainer _services;
        private readonly SidoorModel _model;
        private readonly IPopupService _popupService;
        private readonly IChangeTrackingService _changeTracking;
        private readonly IDeviceSelector _deviceSelector;
        private readonly IAccessoryHelper _accessoryHelper;
        private readonly IDialogService _dialogService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        /// <summary>
        /// Backing field for SelectedComponentSlot; null means no slot is selected.
        /// </summary>
        private ComponentSlotViewModel _selectedComponentSlot;
        private readonly IConfigurationWizardService _configurationWizardService;

        /// <summary>
        /// Empty until Refresh and after Reset, otherwise the controller, motor and power-supply
        /// slots in that order; it is rebuilt rather than updated in place.
        /// </summary>
        public ObservableCollection<ComponentSlotViewModel> ComponentsSlots { get; } = new ObservableCollection<ComponentSlotViewModel>();

        public SchematicViewModel(IServiceContainer services, SidoorModel model, IPopupService popupService, IChangeTrackingService changeTracking, IDeviceSelector deviceSelector, IAccessoryHelper accessoryHelper, IDialogService dialogService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService, IConfigurationWizardService configurationWizardService)
        {
            _services = services;
            _model = model;
            _popupService = popupService;
            _changeTracking = changeTracking;
            _deviceSelector = deviceSelector;
            _accessoryHelper = accessoryHelper;
            _dialogService = dialogService;
            _appSettings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
            _configurationWizardService = configurationWizardService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;

            // Every command takes the slot view model as its parameter, and its can-execute check
            // is re-evaluated through RefreshCommands after each selection change or refresh.
            EditModuleCommand = new DelegateCommand<ComponentSlotViewModel>(OnEditModuleCommandExecute, OnEditModuleCommandCanExecute);
            EditAccessoriesCommand = new DelegateCommand<ComponentSlotViewModel>(OnEditAccessoriesCommandExecute, OnEditAccessoriesCommandCanExecute);
            RemoveCommand = new DelegateCommand<ComponentSlotViewModel>(OnRemoveCommandExecute, OnRemoveCommandCanExecute);
            SelectCommand = new DelegateCommand<ComponentSlotViewModel>(OnSelectCommandExecute, OnSelectCommandCanExecute);
            ShowInfoCommand = new DelegateCommand<ComponentSlotViewModel>(OnShowInfoCommandExecute, OnShowInfoCommandCanExecute);
        }

        /// <summary>
        /// Asked of the device selector on each read, so it follows the current device without
        /// caching.
        /// </summary>
        public Device CurrentDevice => _deviceSelector.GetSelectedDevice();

        public DelegateCommand<ComponentSlotViewModel> EditAccessoriesCommand { get; }

        public DelegateCommand<ComponentSlotViewModel> EditModuleCommand { get; }

        public DelegateCommand<ComponentSlotViewModel> RemoveCommand { get; }

        public DelegateCommand<ComponentSlotViewModel> SelectCommand { get; }

        public ComponentSlotViewModel SelectedComponentSlot
        {
            get => _selectedComponentSlot;
            set
            {
                // Assigning the current slot again does nothing, not even a state-machine call;
                // OnSelectCommandExecute relies on this by clearing first.
                if (_selectedComponentSlot == value) { return; }

                _selectedComponentSlot = value;
                // Only a non-null selection is forwarded; clearing the selection makes no
                // state-machine call.
                if (value != null)
                {
                    var device = _deviceSelector.GetSelectedDevice();
                    // The graph slot is found from the first rack of the selected device, then the
                    // first slot whose Name equals the component slot's name; if none matches,
                    // null is passed to SelectSlot.
                    var slot = _services.SolutionGraph.GetRacks(device).FirstOrDefault().GetSlots(_services.SolutionGraph).FirstOrDefault(s => s.Name == SelectedComponentSlot?.ComponentSlot.Name);
                    _services.BusinessStateMachineClient.SelectSlot(slot);
                }
                OnPropertyChanged(nameof(SelectedComponentSlot));

                // Re-evaluates all five command predicates after the selection changes.
                RefreshCommands();
            }
        }

        public DelegateCommand<ComponentSlotViewModel> ShowInfoCommand { get; }

        private bool OnEditAccessoriesCommandCanExecute(ComponentSlotViewModel item)
        {
            // Only slots whose article number the accessory helper reports as having accessory
            // choices can open the accessory catalog.
            return item != null && _accessoryHelper.HasAccessoriesChoice(item.Articlenumber);
        }

        private void OnEditAccessoriesCommandExecute(ComponentSlotViewModel item)
        {
            // Passes useAccessorySelection = true so GetCatalog builds the accessory catalog
            // instead of the module catalog.
            SelectAndSaveArticle(item, true);
        }

        private bool OnEditModuleCommandCanExecute(ComponentSlotViewModel item)
        {
            // Depends on IsEnabled rather than IsEmpty, so an empty but enabled slot can still be
            // filled.
            return item != null && item.IsEnabled;
        }

        private void OnEditModuleCommandExecute(ComponentSlotViewModel item)
        {
            SelectAndSaveArticle(item, false);
        }

        private bool OnRemoveCommandCanExecute(ComponentSlotViewModel item)
        {
            if (item == null)
            {
                return false;
            }
            // Remove, Select and ShowInfo all require a slot that is not empty.
            return !item.IsEmpty;
        }

        private void OnRemoveCommandExecute(ComponentSlotViewModel item)
        {
            var cSlot = item.ComponentSlot;
            _model.RemoveArticle(cSlot);
            // The selection is cleared after removal so it does not keep pointing at the now-empty
            // slot.
            SelectedComponentSlot = null;
        }

        private bool OnSelectCommandCanExecute(ComponentSlotViewModel item)
        {
            if (item == null)
            {
                return false;
            }
            return !item.IsEmpty;
        }

        private void OnSelectCommandExecute(ComponentSlotViewModel item)
        {
            // Clearing first defeats the setter's equality check, so choosing the already selected
            // slot still runs the setter with item and SelectSlot is sent again.
            SelectedComponentSlot = null;
            SelectedComponentSlot = item;
        }

        private bool OnShowInfoCommandCanExecute(ComponentSlotViewModel item)
        {
            if (item == null)
            {
                return false;
            }
            return !item.IsEmpty;
        }

        private void OnShowInfoCommandExecute(ComponentSlotViewModel item)
        {
            var device = _deviceSelector.GetSelectedDevice();
            // Same lookup as the SelectedComponentSlot setter, by name in the first rack of the
            // selected device; the slot found is shown in a popup through InformationHelper.
            var slot = _services.SolutionGraph.GetRacks(device).FirstOrDefault().GetSlots(_services.SolutionGraph).FirstOrDefault(s => s.Name == item.ComponentSlot.Name);
            InformationHelper.ShowSlotPopup(slot, _dialogService, _popupService);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Attaches this view model as observer so that later change-tracking notifications
            // reach ObserverSubjectUpdated; Reset detaches it again.
            _changeTracking.Manager.Attach(this);
            RefreshComponentSlots();
            RefreshCommands();
        }

        private void RefreshCommands()
        {
            EditModuleCommand?.RaiseCanExecuteChanged();
            EditAccessoriesCommand?.RaiseCanExecuteChanged();
            RemoveCommand?.RaiseCanExecuteChanged();
            SelectCommand?.RaiseCanExecuteChanged();
            ShowInfoCommand?.RaiseCanExecuteChanged();
        }

        private void RefreshComponentSlots()
        {
            // Old slot view models are reset before the collection is cleared. Three new ones are
            // then created from the model's controller, motor and power supply, and each is
            // refreshed only after all three are added.
            ComponentsSlots.ForEach(component => component.Reset());
            ComponentsSlots.Clear();
            ComponentsSlots.Add(new ComponentSlotViewModel(_model.Controller));
            ComponentsSlots.Add(new ComponentSlotViewModel(_model.Motor));
            ComponentsSlots.Add(new ComponentSlotViewModel(_model.PowerSupply));
            ComponentsSlots.ForEach(component => component.Refresh());
        }

        public override void Reset()
        {
            // Mirrors Refresh: it first detaches from change tracking so no later notification
            // rebuilds the slots, then resets and drops the slot view models.
            base.Reset();
            _changeTracking.Manager.Detach(this);
            ComponentsSlots.ForEach(component => component.Reset());
            ComponentsSlots.Clear();
        }

        private void SelectAndSaveArticle(ComponentSlotViewModel item, bool useAccessorySelection)
        {
            // The catalog is shown with item temporarily selected, so the state machine gets
            // item's slot while the user picks. The previous selection is restored afterwards
            // whether or not anything was chosen. If item was already selected, both assignments
            // change nothing.
            var wasSelectedComponent = SelectedComponentSlot;
            SelectedComponentSlot = item;

            var metaInfos = _model.GetCatalog(item.ComponentSlot, useAccessorySelection);
            var result = ShowCatalog(item.ComponentSlotName, metaInfos);

            SelectedComponentSlot = wasSelectedComponent;

            // A null result means no catalog was available for the slot or the popup was not
            // confirmed; the model stays unchanged.
            if (result == null)
            {
                return;
            }

            // Stores the final catalog item's Mlfb under the slot id, together with the Mlfbs of
            // the chosen accessories and their graph path values.
            _model.AddOrUpdateArticle(item.ComponentSlot.Id, result.FinalCatalogItem.Mlfb, result.Accessories.Select(catalogItem => catalogItem.Mlfb), result.AccessoriesGraphPathValues);
        }

        private CatalogResult ShowCatalog(string componentId, CatalogMetaInfos metaInfos)
        {
            // Without catalog meta information nothing can be chosen, so no popup is shown.
            if (metaInfos == null) { return null; }
            var catalogPresenter = CatalogPresenterFactory.GetCatalogPresenter(metaInfos, _dialogService, _popupService, _services.ProductService, _textAppComponent, _localeAppComponent, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService, _configurationWizardService);

            // Wraps the catalog presenter with componentId for the modal popup; the chosen outcome
            // is read back from the wrapper's CatalogResult.
            var viewModel = new PopupServiceWrapperViewModel(componentId, catalogPresenter, _textAppComponent);
            // With no popup service the result is null, the check below fails and null is
            // returned.
            var result = _popupService?.ShowModal<PopupServiceWrapperView>(viewModel);

            // Only a popup that the catalog closed itself counts as a confirmed choice (016's
            // wrapper closes with Undefined once the catalog finished); a popup the user closed
            // (Close/Cancel) discards the catalog result.
            if (result?.ResultState == PopupCloseStates.Undefined && viewModel.CatalogResult != null)
            {
                return viewModel.CatalogResult;
            }

            return null;
        }

        public void ObserverSubjectUpdated(object sender, object arg)
        {
            // Every change-tracking notification rebuilds all three slots from the model and
            // re-evaluates the commands; sender and arg are not used.
            RefreshComponentSlots();
            RefreshCommands();
        }
    }
}

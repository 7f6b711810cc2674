/*
 * Builds the accessory configurator for the device that is currently selected in the business
 * state machine. The constructor resolves most services from ServiceLocator.Current. Refresh finds
 * the selected device, wraps it with those services in a ServiceWrapper, and assembles a
 * persistence manager, factory and initializer into a new UserSelectionConfiguratorCore. GetPages
 * reads the Core property and the _serviceWrapper field, so it depends on Refresh having set them;
 * its own core argument is only used to look up page compositions. When no device is selected,
 * Core and the wrapper keep whatever values they already had.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Tracking;
using Cyravex.ComponentModel;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.Locale;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism;
using IDialogService = Cyravex.Base.Windows.Prism.Dialogs.IDialogService;
using Cyravex.Base.Windows.Prism.Dialogs;

namespace Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Configurator.ViewModels
{
    public class MasterViewModel : UserSelectionConfiguratorMainViewModel
    {
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly IChangeTrackingService _changeTracking;
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly IGroupService _groupService;
        private readonly Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService _infoWaitingPopupService;
        private readonly ILocaleAppComponent _localAppComponent;
        private readonly IPopupService _popupService;
        private readonly IProductService _productService;
        /// <summary>
        /// Not readonly because Refresh builds a new wrapper each time it finds a selected device.
        /// </summary>
        private ServiceWrapper _serviceWrapper;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IDc24VoltCalculationService _dc24VCalculationService;

        /// <summary>
        /// The dialog and popup services arrive as arguments. Every other service is pulled from
        /// ServiceLocator.Current, so each must already be registered in the container when this
        /// view model is constructed.
        /// </summary>
        public MasterViewModel(string moduleNameId, IUserSelectionService userSelectionService, IDialogService dialogService,
           Cyravex.Windows.Prism.Popup.IPopupService popupService)
            : base(moduleNameId, userSelectionService, popupService, null, null)
        {

            _businessStateMachineClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _changeTracking = ServiceLocator.Current.GetInstance<IChangeTrackingService>();


            _textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            _commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            _infoWaitingPopupService = ServiceLocator.Current.GetInstance<Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService>();
            _localAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

            _dialogService = dialogService;

            _productService = ServiceLocator.Current.GetInstance<IProductService>();


            _popupService = popupService;
            _groupService = ServiceLocator.Current.GetInstance<IGroupService>();

            // This reads _productService, so it has to stay after the assignment above; moved
            // earlier, it would pass null to GetDc24VoltCalculationService.
            _dc24VCalculationService =
               ServiceLocator.Current.GetInstance<ICalculationServiceLocator>()
                   .GetDc24VoltCalculationService(_productService);
        }

        /// <summary>
        /// Null until Refresh finds a selected device, and then replaced by a new core on every
        /// such Refresh.
        /// </summary>
        public IUserSelectionConfiguratorCore Core { get; private set; }

        /// <summary>
        /// The pages receive the Core property, not the core argument, and share _serviceWrapper.
        /// The "Redundancy" and "Selectivity" compositions must exist in core; the overview page
        /// looks up its own "Overview" composition inside its constructor.
        /// </summary>
        protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
        {

            yield return new RedundancyPageViewModel(Core, core.GetPage("Redundancy"), _serviceWrapper);
            yield return new SelectivityPageViewModel(Core, core.GetPage("Selectivity"), _serviceWrapper);
            yield return new OverviewPageViewModel(Core, _solutionGraph);

        }

        /// <summary>
        /// Prefers the device of the current state when that state is a DevicesSelectedState.
        /// Otherwise it falls back to the stored DevicesSelectedState, but only if that device
        /// still exists in the solution graph, so a device removed from the graph gives null.
        /// </summary>
        private Device GetSelectedDevice()
        {
            var controllerState = _businessStateMachineClient.GetCurrentState() as DevicesSelectedState;
            if (controllerState != null)
            {
                return controllerState.Device;
            }

            controllerState = _businessStateMachineClient.GetState<DevicesSelectedState>();

            if (controllerState != null && _solutionGraph.ExistsIdentifiable(controllerState.Device))
            {
                return controllerState.Device;
            }
            return null;
        }

        public override void Refresh()
        {
            base.Refresh();
            var selectedDevice = GetSelectedDevice();


            // Without a device the view is marked as loaded and flagged as having no current
            // identifiable, so no core or pages are built.
            if (selectedDevice == null)
            {
                Loaded = true;
                HasNoCurrentIdentifiable = true;
                return;
            }



            var controllerState = GetSelectedDevice();

             // The wrapper bundles the device with the services that the factory and both option
             // pages share. The graph, group and 24 V calculation services are set as properties
             // rather than passed to the constructor.
             _serviceWrapper = new ServiceWrapper(controllerState, _popupService, _productService, _textAppComponent)
            {
                GlobalSolutionGraph = _solutionGraph,
                GroupService = _groupService,
                Dc24VCalculationService = _dc24VCalculationService
            };

            var factory = new SitopAccessoryConfiguratorFactory(_serviceWrapper);

            var persistenceManager =
                new SitopAccessoryPersistenceManager(controllerState, UserSelectionService);
            // Power supplies are the articles for this device type that belong to the
            // "PowerSupply" article group.
            var powerSupplies = _productService.GetArticlesForDeviceType(controllerState?.DeviceTypeId).Where(item => _productService.IsMemberOfArticleGroup(item, "PowerSupply")).ToList();
            // The Mlfbs passed on are those power supplies, followed by every member of the
            // RedundancyModule, PowerFailureBridging and BatteryModule groups for the device's
            // product type under the default editions filter.
            persistenceManager.SetMlfbsToKeep(powerSupplies.Concat(_productService.GetArticleGroupMembers(controllerState?.ProductType, EditionsFilterMode.Default, "RedundancyModule")).Concat(_productService.GetArticleGroupMembers(controllerState?.ProductType, EditionsFilterMode.Default, "PowerFailureBridging")).Concat(_productService.GetArticleGroupMembers(controllerState?.ProductType, EditionsFilterMode.Default, "BatteryModule")));


            var initializer = new SitopAccessoryModelInitializer();

            Core = new UserSelectionConfiguratorCore(persistenceManager, _changeTracking, factory, initializer, _textAppComponent,
            _commercialService, _infoWaitingPopupService,_localAppComponent,_dialogService, UserSelectionService, false);

            // The base view model is reset before the new core is handed to the base Refresh,
            // which is what receives it.
            Reset();
            Loaded = true;
            Refresh(Core);
        }




    }
}

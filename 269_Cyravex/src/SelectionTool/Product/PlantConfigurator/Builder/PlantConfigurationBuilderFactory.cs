/*
 * Creates PlantConfigurationBuilder instances. Each call to GetPlantConfigurationBuilder resolves
 * the builder's services from the global ServiceLocator at that moment. It then passes them into a
 * new builder, together with the popup and dialog services given to the factory's constructor.
 * Because services are resolved per call, not at construction, the factory can be created before
 * the container is fully set up, but ServiceLocator.Current must be ready by the time a builder is
 * requested. Whether repeated calls share service instances depends on how each type is registered
 * in the container.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Builder
{
    public class PlantConfigurationBuilderFactory : IPlantConfigurationBuilderFactory
    {
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        /// <summary>
        /// Both services are optional and default to null. Whatever is given here, null included,
        /// is passed unchanged to every builder this factory creates, while all other services come
        /// from the locator.
        /// </summary>
        public PlantConfigurationBuilderFactory(IPopupService popupService = null, IDialogService dialogService = null)
        {
            _dialogService = dialogService;
            _popupService = popupService;
        }

        /// <summary>
        /// Returns a new builder on each call; nothing is cached, so two calls give two independent
        /// builders.
        /// </summary>
        public IPlantConfigurationBuilder GetPlantConfigurationBuilder()
        {
            // Each GetInstance call asks the container for the registered implementation, so any
            // problem resolving a service shows up here, when a builder is requested, not when the
            // factory is constructed.
            IAccessoryTypeService accessoryTypeService =
                ServiceLocator.Current.GetInstance<IAccessoryTypeService>();
            IChangeTrackingService changeTrackingService =
                ServiceLocator.Current.GetInstance<IChangeTrackingService>();
            ICommercialService commercialService = ServiceLocator.Current.GetInstance<ICommercialService>();
            IConfigurationWizardService configurationWizardService =
                ServiceLocator.Current.GetInstance<IConfigurationWizardService>();
            IIpcService ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
            ILocaleAppComponent localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            IMlfbSearchService mlfbSearchService = ServiceLocator.Current.GetInstance<IMlfbSearchService>();
            IProductService productService = ServiceLocator.Current.GetInstance<IProductService>();
            IStatisticsService statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();
            ITextAppComponent textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            IUserSelectionService userSelectionService =
                ServiceLocator.Current.GetInstance<IUserSelectionService>();
            IInfoWaitingPopUpService waitingPopUpService =
                ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            IGroupService groupService = ServiceLocator.Current.GetInstance<IGroupService>();
            IProductApplicationService productApplicationService =
                ServiceLocator.Current.GetInstance<IProductApplicationService>();
            IStateMachineClientBusiness stateMachineClientBusiness =
                ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
            IDeviceFactoryService deviceFactoryService =
                ServiceLocator.Current.GetInstance<IDeviceFactoryService>();
            IAppSettings appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
            ITechnicalCompareService technicalCompareService = ServiceLocator.Current.GetInstance<ITechnicalCompareService>();
            IMessenger messenger = ServiceLocator.Current.GetInstance<IMessenger>();
            ISolutionGraph solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            ICatalogInfosService catalogInfosService = ServiceLocator.Current.GetInstance<ICatalogInfosService>();

            // Arguments follow the PlantConfigurationBuilder constructor's parameter order. The
            // dialog and popup services are the only ones not taken from the locator, and
            // changeTrackingService appears both third and last in the list.
            return new PlantConfigurationBuilder(
                productService,
                userSelectionService,
                changeTrackingService,
                textAppComponent,
                localeAppComponent,
                accessoryTypeService,
                configurationWizardService,
                mlfbSearchService,
                ipcService,
                statisticsService,
                commercialService,
                waitingPopUpService,
                _dialogService,
                _popupService,
                groupService,
                productApplicationService,
                stateMachineClientBusiness,
                deviceFactoryService,
                appSettings,
                technicalCompareService,
                messenger,
                solutionGraph,
                catalogInfosService,
                changeTrackingService);
        }
    }
}

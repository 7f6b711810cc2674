/*
 * Builds and rebuilds a power-supply configuration assistant for one device. Refresh(...) replaces
 * the service wrapper, builds a PsuAssistantFactory and a new configurator core, then hands that
 * core to the base class. GetPages turns the core's page compositions into an ordered list of page
 * view models, reading _serviceWrapper, _integrateBatterySelectors and Core, all of which Refresh
 * sets. When battery selectors are integrated and the selected supply is a PSU8600, the core is
 * built a second time with a factory that is also given the largest number of buffer modules the
 * current pages allow. The result page's finish event is forwarded through
 * FinishConfigurationAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Formatters;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business;
using Cyravex.Business.App;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Consumers;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.PowerFailureBridging;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.Redundancy;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels.SelectiveHedging;
using Cyravex.Talnedor.Product.PsuConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation;
using Cyravex.ComponentModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels;

internal class MasterViewModel : UserSelectionConfiguratorMainViewModel, IPsuAssistant
{
    #region Fields

    /// <summary>
    /// Not readonly, because each Refresh replaces it. It is null until the first Refresh, which is
    /// why GetPages reads it only through null-conditional access.
    /// </summary>
    private Core.ServiceWrapper _serviceWrapper;

    /// <summary>
    /// Created once in the constructor and reused for every rebuild, so the result page's device
    /// creator always uses the services injected at construction.
    /// </summary>
    private readonly PowerSupplyDeviceCreatorFactory _deviceCreatorFactory;

    private readonly IUserSelectionService _userSelectionService;
    private readonly IDialogService _dialogService;
    private readonly IAppSettings _appSettings;
    private readonly IMlfbFormatterProvider _mlfbFormatterProvider;
    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;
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
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IProductService _productService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IDc24VoltCalculationService _dc24VoltCalculationService;
    private readonly IStructuredContextService _structuredContextService;
    private readonly IConfiguration _configuration;
    private readonly IPrintManager _printManager;
    private readonly IPopupService _popupService;
    private readonly IApplicationMode _applicationMode;
    private readonly IDc48VoltCalculationService _dc48VoltCalculationService;
    /// <summary>
    /// Copied from the integrateBatterySelector argument at the start of Refresh. GetPages reads it
    /// to decide whether the buffer-module and battery pages are produced at all.
    /// </summary>
    private bool _integrateBatterySelectors;

    #endregion

    #region Constructor

    public MasterViewModel(
        IUserSelectionService userSelectionService,
        IDialogService dialogService,
        IPopupService popupService,
        IAppSettings appSettings,
        IMlfbFormatterProvider mlfbFormatterProvider,
        IDcUpsTechnicalCompareService dcUpsTechnicalCompareService,
        ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService,
        IMessenger messenger,
        ISolutionGraph solutionGraph,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService,
        IChangeTrackingService changeTrackingService,
        IInfoWaitingPopUpService waitingPopUpService,
        IDeviceFactoryService deviceFactoryService,
        IProductService productService,
        ITextAppComponent textAppComponent,
        ILocaleAppComponent localeAppComponent,
        IDc24VoltCalculationService dc24VoltCalculationService,
        IStructuredContextService structuredContextService,
        IConfiguration configuration,
        IPrintManager printManager,
        IApplicationMode applicationMode,
        IDc48VoltCalculationService dc48VoltCalculationService)
        : base("PsuAssistant", userSelectionService, popupService)
    {
        // Passes the inherited TextProvider property, not the textProvider constructor argument
        // that is stored in _textProvider below.
        _deviceCreatorFactory = new PowerSupplyDeviceCreatorFactory(deviceFactoryService, productService, TextProvider, applicationMode);
        _userSelectionService = userSelectionService;
        _dialogService = dialogService;
        _appSettings = appSettings;
        _mlfbFormatterProvider = mlfbFormatterProvider;
        _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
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
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;
        _productService = productService;
        _textAppComponent = textAppComponent;
        _localeAppComponent = localeAppComponent;
        _dc24VoltCalculationService = dc24VoltCalculationService;
        _structuredContextService = structuredContextService;
        _configuration = configuration;
        _printManager = printManager;
        _popupService = popupService;
        _applicationMode = applicationMode;
        _dc48VoltCalculationService = dc48VoltCalculationService;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hides the base Core with a privately settable one, so only Refresh and
    /// ResetConfiguratorForBatterySelectorIntegration can replace it. Page view models receive this
    /// property, while page compositions are looked up on the core passed to GetPages.
    /// </summary>
    public new IUserSelectionConfiguratorCore Core { get; private set; }

    /// <summary>
    /// Set by Refresh, then reused unchanged when ResetConfiguratorForBatterySelectorIntegration
    /// builds its second core.
    /// </summary>
    public new IUserSelectionPersistenceManager PersistenceManager { get; private set; }

    #endregion

    #region Events

    /// <summary>
    /// Raised only by ResultPage_FinishConfigurationAction, that is, when the result page raises
    /// its own finish event.
    /// </summary>
    public event Action FinishConfigurationAction;

    #endregion

    #region Methods

    /// <summary>
    /// An iterator, so new page view models are created each time the sequence is enumerated. The
    /// consumers page comes before the power-supply page in PsuSelectionWizard mode and after it in
    /// Psu mode. In any other mode, or with no wrapper yet, it is left out. All remaining pages
    /// follow in a fixed order, with the result page last.
    /// </summary>
    protected override IEnumerable<PageViewModel> GetPages(IUserSelectionConfiguratorCore core)
    {
        // One warning instance is shared by the consumers page and the power-supply page. Their
        // switch prompts therefore use the same model and services.
        var powerFailureWarning = new PsuSwitchWarning(Core?.Model, _serviceWrapper?.PopupService, _serviceWrapper?.TextProvider, _serviceWrapper?.StructuredContextService);

        if (_serviceWrapper?.AssistantMode == AssistantMode.PsuSelectionWizard)
        {
            yield return new Consumers.ConsumersPageViewModel(Core, core.GetPage("Consumers"), _serviceWrapper, powerFailureWarning);
        }

        yield return new PowerSuppliesPageViewModel(
            Core,
            core.GetPage("PowerSupplies"),
            _serviceWrapper,
            powerFailureWarning,
            _productService,
            _textAppComponent,
            _localeAppComponent,
            _appSettings,
            _textProvider,
            _commercialService,
            _technicalCompareService,
            _messenger,
            _solutionGraph,
            _stateMachineClientBusiness,
            _groupService,
            _catalogInfosService,
            _accessoryTypeService,
            _statisticsService,
            _userSelectionService,
            _changeTrackingService,
            _waitingPopUpService,
            _deviceFactoryService);

        // Same page type as in the wizard branch above; only its position in the sequence differs
        // by mode.
        if (_serviceWrapper?.AssistantMode == AssistantMode.Psu)
        {
            yield return new Consumers.ConsumersPageViewModel(Core, core.GetPage("Consumers"), _serviceWrapper, powerFailureWarning);
        }

        yield return new RedundancyPageViewModel(Core, core.GetPage("Redundancy"));
        yield return new SelectivityModulesPage(Core, core.GetPage("SelectivityModules"), _serviceWrapper);
        yield return new SelectivityModules48VPage(Core, core.GetPage("SelectivityModules48V"), _serviceWrapper);
        yield return new CnxExtensionModulesPage(Core, core.GetPage("CnxExtensionModules"), _serviceWrapper);

        // Kept in a variable because its CanAddBufferModules is checked below, before the
        // buffer-module page is added.
        var powerFailureBridgingPageViewModel = new PowerFailureBridgingPageViewModel(Core, core.GetPage("PowerFailureBridging"), _serviceWrapper, new PsuItemsProvider(_solutionGraph, _groupService), _mlfbFormatterProvider, _dcUpsTechnicalCompareService);
        yield return powerFailureBridgingPageViewModel;
        yield return new PowerFailureBridgingPsu8600PageViewModel(Core, core.GetPage("PowerFailureBridgingPsu8600"), _serviceWrapper);

        if (_integrateBatterySelectors)
        {

            // Add page for BufferModulesName only if the PowerFailureBridgingPageViewModel allows buffer modules
            if (powerFailureBridgingPageViewModel.CanAddBufferModules)
            {
                // GetPage may return null, so the page is yielded only when the core's composition
                // actually contains it.
                var bufferModulesPage = core.GetPage("BufferModulesName");

                if (bufferModulesPage != null)
                {
                    yield return new BufferModuleConfigurationViewModel(core, bufferModulesPage);
                }
            }

            // Add pages for battery options
            var batteriessAll = core.GetPage(Psu8600PowerFailureBridgingSelectorMode.Buf.GetPageName());
            // Both battery pages are optional and are yielded only if the core has a page for that
            // selector mode. The Buf-mode page passes true as its last argument and the Ups-mode
            // page passes false.
            if (batteriessAll != null)
            {
                yield return new Ups8600BatterySelectorPageViewModel(
                    core,
                    batteriessAll,
                    _textAppComponent,
                    false,
                    true);
            }

            var batteriesStandard = core.GetPage(Psu8600PowerFailureBridgingSelectorMode.Ups.GetPageName());
            if (batteriesStandard != null)
            {
                yield return new Ups8600BatterySelectorPageViewModel(
                    core,
                    batteriesStandard,
                    _textAppComponent,
                    false,
                    false);
            }
        }

        // The device creator is built from the current device and global solution graph. Before
        // the first Refresh both of these arrive as null through the null-conditional access.
        var resultPageViewModel = new ResultPageViewModel(Core, core.GetPage("Result"),
            _deviceCreatorFactory.Create(_serviceWrapper?.CurrentDevice, _serviceWrapper?.GlobalSolutionGraph));
        // The subscription is routed through ResultPage_FinishConfigurationAction, so listeners on
        // this view model do not need a reference to the result page.
        resultPageViewModel.FinishConfigurationAction += ResultPage_FinishConfigurationAction;

        yield return resultPageViewModel;
    }

    private void ResultPage_FinishConfigurationAction()
    {
        FinishConfigurationAction?.Invoke();
    }

    /// <summary>
    /// The order matters here. The flag is stored first, because GetPages reads it when
    /// base.Refresh(Core) builds pages. The wrapper is replaced before the factory and core that
    /// depend on it. Passing no persistence manager falls back to a default one for psuDevice.
    /// </summary>
    public void Refresh(Device psuDevice, Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.AssistantMode mode, bool restore = true, bool useSelectiveHedgingWebBehaviour = false, IUserSelectionPersistenceManager persistenceManager = null, bool integrateBatterySelector = false)
    {
        _integrateBatterySelectors = integrateBatterySelector;

        // Runs the parameterless Refresh before any of this view model's state is replaced for the
        // new device.
        Refresh();

        var psuAssistantHelper = new PsuAssistantHelper(_dc24VoltCalculationService, _solutionGraph, _productService, psuDevice);

        // The wrapper bundles the device, the mode and the services that every page receives. The
        // selectivity module manager gets both the primary and the fallback condition sets from
        // the PsuAssistant constants.
        _serviceWrapper = new Core.ServiceWrapper(psuDevice, mode, _popupService, _productService, _textAppComponent, _dc24VoltCalculationService, TextProvider, psuAssistantHelper, _structuredContextService, _dialogService, _configuration, _printManager, _waitingPopUpService, _commercialService, _dc48VoltCalculationService)
        {
            GlobalSolutionGraph = _solutionGraph,
            GroupService = _groupService,
            DeviceFactoryService = _deviceFactoryService,
            LocaleAppComponent = _localeAppComponent,
            SelectivityModuleManager = new SelectivityModuleManager(PsuAssistant.Core.Constants.SelectivityModuleConditions, PsuAssistant.Core.Constants.FallbackSelectivityModuleConditions, _productService)
        };

        var factory = new PsuAssistantFactory(
            _serviceWrapper,
            _appSettings,
            _commercialService,
            _technicalCompareService,
            _messenger,
            _solutionGraph,
            _stateMachineClientBusiness,
            _catalogInfosService,
            _accessoryTypeService,
            _statisticsService,
            _userSelectionService,
            _changeTrackingService,
            _applicationMode,
            restore,
            useSelectiveHedgingWebBehaviour,
            integrateBatterySelector);

        // A null persistenceManager is replaced by an EverythingIsFinePersistenceManager bound to
        // psuDevice and the inherited UserSelectionService.
        PersistenceManager = persistenceManager ?? new EverythingIsFinePersistenceManager(psuDevice, UserSelectionService);


        // The factory instance fills two constructor parameters of the core.
        Core = new UserSelectionConfiguratorCore(PersistenceManager, _changeTrackingService, factory, factory, _textAppComponent, _commercialService, _waitingPopUpService,_localeAppComponent, _dialogService, UserSelectionService);

        // Reset runs and Loaded is set before base.Refresh(Core), so the base class rebuilds its
        // pages from the new core.
        Reset();
        Loaded = true;
        base.Refresh(Core);

        // The && short-circuits, so the pages are inspected only when integration is requested.
        // First() requires a PowerSuppliesPageViewModel in Pages; GetPages yields one on every
        // path. Its selected value, an article number, decides whether the PSU8600 second pass
        // runs.
        if (integrateBatterySelector && _serviceWrapper.PsuAssistantHelper.IsPsu8600(Pages.OfType<PowerSuppliesPageViewModel>().First().PowerSupplies.SelectedValue, _productService))
        {
            // Passes true because this branch is reached only when integrateBatterySelector is
            // true.
            ResetConfiguratorForBatterySelectorIntegration(restore, useSelectiveHedgingWebBehaviour, true);
        }
    }

    /// <summary>
    /// Builds a second core whose factory also knows how many buffer modules can be created, then
    /// rebuilds the pages from it. It reuses _serviceWrapper and PersistenceManager from the
    /// preceding Refresh, so it is only meaningful right after that call.
    /// </summary>
    private void ResetConfiguratorForBatterySelectorIntegration(bool restore, bool useSelectiveHedgingWebBehaviour, bool integrateBatterySelector)
    {
        // Read from the pages built by the first pass before Reset and the new core replace them.
        // First() requires that pass to have produced a PowerFailureBridgingPsu8600PageViewModel;
        // GetPages always yields one.
        var maxAmountOfCreatableBufferModules = Pages.OfType<PowerFailureBridgingPsu8600PageViewModel>().First().MaxAmountOfBufModulesCreatable();

        var factory = new PsuAssistantFactory(
            _serviceWrapper,
            _appSettings,
            _commercialService,
            _technicalCompareService,
            _messenger,
            _solutionGraph,
            _stateMachineClientBusiness,
            _catalogInfosService,
            _accessoryTypeService,
            _statisticsService,
            _userSelectionService,
            _changeTrackingService,
            _applicationMode,
            restore,
            useSelectiveHedgingWebBehaviour,
            integrateBatterySelector,
            maxAmountOfCreatableBufferModules);

        // Reset is called both before and after the core is replaced, matching the Reset before
        // base.Refresh in Refresh.
        Reset();

        Core = new UserSelectionConfiguratorCore(PersistenceManager, _changeTrackingService, factory, factory, _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, UserSelectionService);
        Reset();
        base.Refresh(Core);
    }

    #endregion
}

/*
 * Wires the project device properties screen into a Prism application. The constructor stores the
 * injected services and attaches three print providers to the print manager. Initialize builds one
 * MasterViewModel, registers it with the navigation manager under "ProjectDeviceProperties" and
 * subscribes to application states and a messenger message. Selecting the module in a project or
 * in the portal refreshes the view model, and unselecting it resets it. Each subscription filters
 * on the module name, and the handlers check the name again before touching the view model.
 */
using System;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Locale;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Talnedor.Product.ProjectDeviceProperties.Printing;
using Cyravex.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;
using Cyravex.SelectionTool.Product.Modules.ProjectDeviceProperties.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.ProjectDeviceProperties
{
  public class ProjectDevicePropertiesModule : IModule
  {
    #region Fields

    /// <summary>
    /// These services are kept for the subscriptions in Initialize or handed on to the
    /// MasterViewModel there. The print manager, configuration and motion control accessor provider
    /// are used only inside the constructor and are not stored.
    /// </summary>
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ITextProvider<String> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IProductApplicationService _productApplicationService;
    private readonly IEditionsService _editionsService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IKeyboardService _keyboardService;
    private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;
    private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;
    private readonly IPluginRepository _pluginRepository;
    private readonly IDevicePropertyFilterFactory _devicePropertyFilterFactory;

    /// <summary>
    /// Stays null until Initialize runs. The handlers dereference it, which works because they are
    /// subscribed only in Initialize, after it is assigned.
    /// </summary>
    private MasterViewModel _masterViewModel;

    #endregion

    #region Constructors

    /// <summary>
    /// Besides storing its dependencies, it attaches the print providers right away, so project,
    /// device and solution property printing is registered before Initialize is called.
    /// </summary>
    public ProjectDevicePropertiesModule(
        INavigationManager navigationManager,
        IMessenger messenger,
        IStateMachineClientApplication stateMachineClientApplication,
        IPrintManager printManager,
        IDialogService dialogService,
        IPopupService popupService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ITextAppComponent textAppComponent,
        IProductService productService,
        ISolutionGraph solutionGraph,
        IConfiguration configuration,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        ITextProvider<String> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IProductApplicationService productApplicationService,
        IEditionsService editionsService,
        ILocaleAppComponent localeAppComponent,
        IKeyboardService keyboardService,
        IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository,
        IPluginDeviceAnalyzer pluginDeviceAnalyzer,
        IPluginRepository pluginRepository,
        IDevicePropertyFilterFactory devicePropertyFilterFactory)
    {
      _navigationManager = navigationManager;
      _messenger = messenger;
      _stateMachineClientApplication = stateMachineClientApplication;
      _dialogService = dialogService;
      _popupService = popupService;
      _equipmentIdentifierService = equipmentIdentifierService;
      _textAppComponent = textAppComponent;
      _productService = productService;
      _solutionGraph = solutionGraph;
      _textProvider = textProvider;
      _commercialService = commercialService;
      _technicalCompareService = technicalCompareService;
      _stateMachineClientBusiness = stateMachineClientBusiness;
      _productApplicationService = productApplicationService;
      _editionsService = editionsService;
      _localeAppComponent = localeAppComponent;
      _keyboardService = keyboardService;
      _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
      _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
      _pluginRepository = pluginRepository;
      _devicePropertyFilterFactory = devicePropertyFilterFactory;

      // Printmanager-Providers registrieren
      printManager.Attach(new ProjectPropertiesPrintProvider(textAppComponent, configuration));
      // The device properties provider gets the same device property filter factory instance that
      // the view model receives later in Initialize.
      printManager.Attach(new DevicePropertiesPrintProvider(equipmentIdentifierService, textAppComponent, productService, solutionGraph, configuration, motionControlAccessorProvider, _devicePropertyFilterFactory));
      printManager.Attach(new SolutionPropertiesPrintProvider(textAppComponent, configuration));
    }

    #endregion

    #region IModule Implementation

    /// <summary>
    /// Prism calls this when it loads the module. The view model must exist before registration and
    /// the subscriptions, because the navigation manager and every handler work on it.
    /// </summary>
    public void Initialize()
    {
      _masterViewModel = new MasterViewModel(_dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService, _solutionGraph, _stateMachineClientBusiness, _productService, _equipmentIdentifierService, _productApplicationService, _textAppComponent, _editionsService
                                             , _localeAppComponent, _keyboardService, _devicePropertiesStrategyRepository, _pluginDeviceAnalyzer, _pluginRepository, _devicePropertyFilterFactory);

      // The literal "ProjectDeviceProperties" identifies the module in the registration, in all
      // three subscription filters and in both handler checks, so renaming it means changing each
      // occurrence together.
      _navigationManager.RegisterModule("ProjectDeviceProperties", _masterViewModel);

      // The lambdas filter on AppModule before a handler is invoked. Both the project and the
      // portal selection end in RefreshViewModel.
      _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState, (state) => state.AppModule == "ProjectDeviceProperties");
      _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState, (state) => state.AppModule == "ProjectDeviceProperties");

      // Leaving the module resets the view model, and the next selection state then triggers
      // Refresh.
      _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == "ProjectDeviceProperties");
    }

    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
      // Repeats the subscription filter, so Reset runs only for this module.
      if (message.AppModule == "ProjectDeviceProperties")
      {
        _masterViewModel.Reset();
      }
    }

    private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
    {
      RefreshViewModel(state.AppModule);
    }

    /// <summary>
    /// Like the portal handler, it reads only AppModule and shares RefreshViewModel.
    /// </summary>
    private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
    {
      RefreshViewModel(state.AppModule);
    }

    /// <summary>
    /// This is the common path for both selection states. The name check keeps Refresh from running
    /// for any other module.
    /// </summary>
    private void RefreshViewModel(String appModule)
    {
      if (appModule == "ProjectDeviceProperties")
      {
        _masterViewModel.Refresh();
      }
    }

    #endregion
  }
}

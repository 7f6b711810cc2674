/*
 * Wires the order list screen into the application. The constructor builds one master view model
 * and attaches an order list print provider to the print manager. Initialize then registers that
 * view model for navigation under "OrderList" and subscribes to project and portal module
 * selection states and to the module unselected message, each filtered to "OrderList". A selection
 * refreshes the view model and records an opened statistic, while an unselection resets it.
 * Initialize also registers a repair routine with the solution graph repair service.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;
using Cyravex.Base.SelectionTool.States;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.SelectionTool.Product.OrderList.ViewModel;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.OrderList
{
  public class OrderListModule : IModule
  {
    private readonly IMessenger _messenger;
    private readonly INavigationManager _navigationManager;
    private readonly IStatisticsService _statisticsService;
    private readonly ISolutionGraphRepairService _repairService;
    private readonly IStateMachineClientApplication _stateMachineClientApplication;
    /// <summary>
    /// Single view model instance for the module's lifetime. Navigation registration, Refresh and
    /// Reset all act on this same object.
    /// </summary>
    private readonly MasterViewModel _masterViewModel;

    public OrderListModule(INavigationManager navigationManager,
                           IMessenger messenger,
                           IPrintManager printManager,
                           ISolutionGraph solutionGraph,
                           IStatisticsService statisticsService,
                           ISolutionGraphRepairService repairService,
                           IStateMachineClientApplication stateMachineClientApplication,
                           IDialogService dialogService,
                           IPopupService popupService,
                           IExtendedExchangeOptionStatisticService eeoStatisticService,
                           IAppSettings appSettings,
                           IProductService productService,
                           IDriveTrainService driveTrainService,
                           ILocaleAppComponent localeAppComponent,
                           ITextAppComponent textAppComponent,
                           ICommercialService commercialService,
                           IConfiguration configuration,
                           IAppComponent appComponent)
    {
      _navigationManager     = navigationManager;
      _messenger             = messenger;
      _statisticsService     = statisticsService;
      _repairService         = repairService;
      _stateMachineClientApplication = stateMachineClientApplication;

      // Created in the constructor rather than in Initialize, so it already exists when Initialize
      // registers it with the navigation manager.
      _masterViewModel = new MasterViewModel(solutionGraph, dialogService, popupService, eeoStatisticService, appComponent, productService);

      // The print provider is attached here and not kept in a field. Most of the constructor's
      // remaining dependencies are used only to build it.
      printManager.Attach(new OrderListPrintProvider(solutionGraph, dialogService,popupService,appSettings, productService,
                                                     driveTrainService, localeAppComponent, textAppComponent, commercialService, configuration));
    }

    private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
      // The subscription filter already passes only "OrderList" messages. This check repeats the
      // same condition, so the handler gives the same result if called without the filter.
      if (message.AppModule == "OrderList")
      {
        _masterViewModel.Reset();
      }
    }

    private void OnModuleInPortalSelectedState(ApplicationModuleSelectedState state)
    {
      RefreshViewModel(state.AppModule);
    }

    private void OnModuleInProjectSelectedState(ApplicationModuleSelectedState state)
    {
      RefreshViewModel(state.AppModule);
    }

    /// <summary>
    /// Both selection state handlers route here. The view model is refreshed first, then the opened
    /// event is recorded with a null payload.
    /// </summary>
    private void RefreshViewModel(string appModule)
    {
      if (appModule == "OrderList")
      {
        _masterViewModel.Refresh();
        _statisticsService.RecordAsync(GlobalConstants.StatisticsEventIds.OpenedOrderList, null);
      }
    }

    /// <summary>
    /// Relies on the constructor having created _masterViewModel. All three subscriptions match the
    /// module name against "OrderList", the same name used for registration.
    /// </summary>
    public void Initialize()
    {
      _navigationManager.RegisterModule("OrderList", _masterViewModel);

      _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState,
        state => state.AppModule == "OrderList");

      _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState,
        state => state.AppModule == "OrderList");

      _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == "OrderList");

      // Registers the modern order list repair routine as a method group with the solution graph
      // repair service.
      _repairService.Regist(OrderListModernRepairer.Repair);
    }
  }
}

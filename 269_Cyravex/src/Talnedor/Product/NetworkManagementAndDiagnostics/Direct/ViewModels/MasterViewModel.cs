/*
 * Module-level view model for the direct network management and diagnostics configurator, passing
 * "NetworkManagementAndDiagnosticsDirect" to its base. It keeps its many services only to hand
 * them to a new DirectConfiguratorViewModel, which it builds on each Refresh and drops on Reset.
 * The child therefore exists only between a Refresh and the following Reset, and each Refresh
 * replaces it with one loaded from the currently selected device. The two constructors take
 * textAppComponent at different positions, so the forwarding call must follow the child's
 * parameter order, not this class's.
 */
using Microsoft.Practices.Prism.Mvvm;

using Cyravex.Base.Locale;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

using Cyravex.Text;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Direct.ViewModels
{
  /// <summary>
  /// The ModuleViewModel for the Module configuration.
  /// </summary>
  public class MasterViewModel : ModuleViewModelBase
  {
    /// <summary>
    /// None of these services is used here directly, and each one is passed on unchanged to the
    /// child view model.
    /// </summary>
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IDialogService _dialogService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;

    /// <summary>
    /// ViewModel for the wpf based direct configurator.
    /// </summary>
    public DirectConfiguratorViewModel DirectConfiguratorViewModel { get; private set; }

    /// <summary>
    /// Only stores the dependencies, so DirectConfiguratorViewModel stays null until the first
    /// Refresh.
    /// </summary>
    public MasterViewModel(ISolutionGraph solutionGraph,
                                       IProductService productService,
                                       IPopupService popupService,
                                       IStateMachineClientBusiness stateMachineClientBusiness,
                                       ITextAppComponent textAppComponent,
                                       IDeviceFactoryService deviceFactoryService,
                                       IDialogService dialogService,
                                       ILocaleAppComponent localeAppComponent,
                                       IAppSettings appSettings,
                                       ITextProvider<string> textProvider,
                                       ICommercialService commercialService,
                                       ITechnicalCompareService technicalCompareService,
                                       IMessenger messenger,
                                       IGroupService groupService,
                                       ICatalogInfosService catalogInfosService,
                                       IAccessoryTypeService accessoryTypeService,
                                       IStatisticsService statisticsService,
                                       IUserSelectionService userSelectionService,
                                       IChangeTrackingService changeTrackingService,
      IInfoWaitingPopUpService waitingPopUpService) : base(
      "NetworkManagementAndDiagnosticsDirect")
    {
      _solutionGraph = solutionGraph;
      _productService = productService;
      _popupService = popupService;
      _stateMachineClientBusiness = stateMachineClientBusiness;
      _textAppComponent = textAppComponent;
      _deviceFactoryService = deviceFactoryService;
      _dialogService = dialogService;
      _appSettings = appSettings;
      _textProvider = textProvider;
      _commercialService = commercialService;
      _technicalCompareService = technicalCompareService;
      _messenger = messenger;
      _groupService = groupService;
      _catalogInfosService = catalogInfosService;
      _accessoryTypeService = accessoryTypeService;
      _statisticsService = statisticsService;
      _userSelectionService = userSelectionService;
      _changeTrackingService = changeTrackingService;
      _waitingPopUpService = waitingPopUpService;
      _localeAppComponent = localeAppComponent;
    }

    /// <inheritdoc />
    public override void Refresh()
    {
      // The base refresh runs first, then a new child is built, and its constructor immediately
      // loads the articles of the selected device.
      base.Refresh();

      // A new instance on every refresh discards the previous child along with its article list
      // and any article being edited.
      this.DirectConfiguratorViewModel = new DirectConfiguratorViewModel
      (
        _solutionGraph,
        _productService,
        _popupService,
        _stateMachineClientBusiness,
        _deviceFactoryService,
        _dialogService,
        _textAppComponent,
        _localeAppComponent,
        _appSettings,
        _textProvider,
        _commercialService,
        _technicalCompareService,
        _messenger,
        _groupService,
        _catalogInfosService,
        _accessoryTypeService,
        _statisticsService,
        _userSelectionService,
        _changeTrackingService,
        _waitingPopUpService
      );
      // The auto-property setter raises no change notification, so this call tells bindings about
      // the new child, and its string must match the property name.
      OnPropertyChanged("DirectConfiguratorViewModel");
    }

    /// <inheritdoc />
    public override void Reset()
    {
      base.Reset();

      // Drops the child so it is not kept between Reset and the next Refresh, which builds a new
      // one.
      this.DirectConfiguratorViewModel = null;
    }
  }
}

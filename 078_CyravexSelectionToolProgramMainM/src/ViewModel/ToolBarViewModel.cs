/*
 * Backs the toolbar by resolving most of its services from the service locator in the constructor
 * and turning their events and state-machine notifications into property-change notifications.
 * Selecting devices or projects rebuilds the side bar command list from the plugin repository, and
 * each region change re-reads which side bars are active. The login and export-task presenters are
 * built on first read and then cached. Dispose removes the device and project selection
 * subscriptions and every event handler the constructor attached, then disposes the login
 * presenter.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Downloads.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;
using Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Platform.Siemens.Update;
using Cyravex.Shared.FeatureFlag;
using Cyravex.State;
using Cyravex.Undo;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel
{
  /// <summary>
  /// Defines the view model for the tool bar view.
  /// </summary>
  public class ToolBarViewModel : ViewModelBase
  {
    #region Fields

    private readonly IEditionsService _editionsService;

    private readonly ILocaleAppComponent _localeAppComponent;

    private readonly IRegionService _regionService;

    private readonly ISolutionGraph _solutionGraph;

    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    private readonly ITextAppComponent _textAppComponent;

    private readonly IUndoRedoTextAppComponent _undoRedoTextAppComponent;

    private readonly IUpdateService _updateService;

    private readonly IPopupService _popupService;

    private readonly ICommercialService _commercialService;

    private readonly ICustomerSupportService _customerSupportService;

    private readonly IFeatureService _featureService;

    private readonly ITstEcadExportService _tstEcadExportService;

    private readonly IQuadatoExportModuleStateService _quadatoExportModuleStateService;

    /// <summary>
    /// Backing field for IsLibraryVisible, refreshed from the region service when the side bars are
    /// rebuilt and whenever the "Library" module changes.
    /// </summary>
    private bool _isLibraryVisible;

    /// <summary>
    /// Set only by OnUpdateProgress, through the IsUpdateAvailable setter.
    /// </summary>
    private bool _isUpdateAvailable;

    /// <summary>
    /// Null until LoginPresenter is first read. Dispose disposes it and sets it back to null, so a
    /// later read builds a new presenter.
    /// </summary>
    private IMallLoginPresenter? _loginPresenter;
    private readonly IPluginRepository _pluginRepository;
    /// <summary>
    /// Cached export presenter. It is created only while the export feature is enabled.
    /// </summary>
    private IExportTasksPresenter? _exportTasksPresenter;

    #endregion

    /// <summary>
    /// Holds one entry per SideBarPluginModule found in the plugin repository. RefreshSideBars
    /// clears and refills it, and OnRegionChanged updates each entry's active flag in place.
    /// </summary>
    public ObservableCollection<SideBarCommandViewModel> SideBarCommands { get; } = new();

    public ToolBarViewModel(
      IDialogService dialogService,
      IPopupService popupService,
      IKeyboardService keyboardService,
      IRuleEngineService rulesEngineService,
      IRulesEngine rulesEngine,
      IAppComponent appComponent,
      ICommercialService commercialService,
      ICustomerSupportService customerSupportService)
    {
      // Only the popup service, commercial service and customer support service are kept from the
      // constructor arguments. The dialog, keyboard, rule and app component arguments go only into
      // the command objects built below.
      IServiceLocator current = ServiceLocator.Current;
      _solutionGraph = current.GetInstance<ISolutionGraph>();
      _stateMachineClientBusiness = current.GetInstance<IStateMachineClientBusiness>();
      // DevicesSelectedState and ProjectsSelectedState both route to RefreshSideBars, which
      // accepts their common SelectionState type.
      _stateMachineClientBusiness.Subscribe<DevicesSelectedState>(new System.Action<DevicesSelectedState>(RefreshSideBars));
      _stateMachineClientBusiness.Subscribe<ProjectsSelectedState>(new System.Action<ProjectsSelectedState>(RefreshSideBars));
      ShowMessagesCommand = new DelegateCommand(new System.Action(OnShowMessagesCommandExecute));
      _localeAppComponent = current.GetInstance<ILocaleAppComponent>();
      _localeAppComponent.CultureChanged += new System.EventHandler<CultureEventArgs>(OnCultureChanged);
      _editionsService = current.GetInstance<IEditionsService>();
      _textAppComponent = current.GetInstance<ITextAppComponent>();
      _undoRedoTextAppComponent = current.GetInstance<IUndoRedoTextAppComponent>();
      // The feature service comes from the static FeatureFlags entry point, not from the locator.
      _featureService = FeatureFlags.Service;
      _regionService = current.GetInstance<IRegionService>();
      _regionService.RegionChanged += new System.EventHandler<RegionChangedEventArgs>(OnRegionChanged);
      _popupService = popupService;
      _commercialService = commercialService;
      _commercialService.MallConnectionChanged += OnMallConnectionChanged;
      _customerSupportService = customerSupportService;
      _tstEcadExportService = current.GetInstance<ITstEcadExportService>();
      IStateMachineClientApplication client = current.GetInstance<IStateMachineClientApplication>();
      IMessenger messenger = current.GetInstance<IMessenger>();
      // This view model creates its own export module state service and hands it to
      // ExportTasksButtonViewModel when that presenter is built.
      _quadatoExportModuleStateService = new QuadatoExportModuleStateService(client, messenger);
      _undoRedoTextAppComponent.CurrentPatchGroupChanged += new System.Action<IPatchGroup?>(OnUndoRedoPatchGroupChanged);
      _pluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();
      // Builds the side bar list immediately when projects are already selected at construction
      // time. A DevicesSelectedState that is already current is not handled here.
      if (_stateMachineClientBusiness.GetCurrentState() is ProjectsSelectedState)
      {
        RefreshSideBars(_stateMachineClientBusiness.GetCurrentState() as ProjectsSelectedState);
      }

      _updateService = current.GetInstance<IUpdateService>();
      _updateService.UpdateProgress += OnUpdateProgress;
      // Each command is wrapped with the keyboard service. The customer support command below is
      // wrapped with null instead.
      OpenLastUsedProjectTestCommand = new UiCommandWrapper(new OpenLastUsedProjectTestCommand(popupService), keyboardService);
      ShowNotConvertedRulesCommand = new UiCommandWrapper(new ShowNotConvertedRulesCommand(rulesEngineService, rulesEngine), keyboardService);
      PrintCommand = new UiCommandWrapper(new PrintCommand(dialogService, popupService, appComponent), keyboardService);

      var pluginRepository = current.GetInstance<IPluginRepository>();
      var productService = current.GetInstance<IProductService>();
      var pluginGraphAccessorFactory = current.GetInstance<IPluginGraphAccessorFactory>();
      var showQuadatoPropertiesCommand = new ShowQuadatoPropertiesCommand(popupService, pluginRepository, _solutionGraph, productService, pluginGraphAccessorFactory);
      ShowQuadatoPropertiesCommand = new UiCommandWrapper(showQuadatoPropertiesCommand, keyboardService);
      ShowCustomerSupportCommand = new UiCommandWrapper(new ShowCustomerSupportCommand(_customerSupportService, _popupService, _textAppComponent, _solutionGraph), null);

      // Solution close and creation can change whether support is available, so both re-notify
      // IsSupportAvailable.
      _stateMachineClientBusiness.Subscribe<SolutionClosedState>(OnSolutionChanged);
      _stateMachineClientBusiness.Subscribe<SolutionCreatedState>(OnSolutionChanged);
    }

    /// <summary>
    /// The state argument is ignored. The handler only tells bindings to re-read
    /// IsSupportAvailable.
    /// </summary>
    private void OnSolutionChanged(IState state)
    {
      OnPropertyChanged(nameof(IsSupportAvailable));
    }

    #region Commands

    public ICommand PrintCommand { get; }

    public ICommand OpenLastUsedProjectTestCommand { get; }

    public ICommand ShowNotConvertedRulesCommand { get; }

    public ICommand ShowQuadatoPropertiesCommand { get; }

    public ICommand ShowCustomerSupportCommand { get; }

    #endregion

    #region Properties

    /// <summary>
    /// Indicates whether the library region is currently visible or not.
    /// </summary>
    public bool IsLibraryVisible
    {
      get { return _isLibraryVisible; }
      set
      {
        // Raises PropertyChanged on every assignment, even when the value is unchanged, unlike
        // IsUpdateAvailable.
        _isLibraryVisible = value;
        OnPropertyChanged(nameof(IsLibraryVisible));
      }
    }

    /// <summary>
    /// Gets if the support tool tip is visible or not.
    /// </summary>
    public bool IsSupportAvailable => _customerSupportService.IsSupportAvailable();

    /// <summary>
    /// Indicates whether an update is currently available for installation.
    /// </summary>
    public bool IsUpdateAvailable
    {
      get => _isUpdateAvailable;
      set
      {
        // Skips the notification when the value is unchanged. Repeated progress events with the
        // same step therefore cause no redundant binding updates.
        if (_isUpdateAvailable == value)
        {
          return;
        }

        _isUpdateAvailable = value;
        OnPropertyChanged(nameof(IsUpdateAvailable));
      }
    }

    /// <summary>
    /// Gets the presenter for the MALL login.
    /// </summary>
    public IMallLoginPresenter LoginPresenter
    {
      get
      {
        // Lazy creation: the factory is called only on the first read, and every later read
        // returns the same presenter until Dispose.
        if (_loginPresenter != null)
        {
          return _loginPresenter;
        }

        _loginPresenter = MallLoginFactory.GetMallLoginPresenter(_popupService);
        return _loginPresenter;
      }
    }

    /// <summary>
    /// Gets the presenter for the export tasks button, or null if the export feature is disabled.
    /// </summary>
    public IExportTasksPresenter? ExportTasksPresenter
    {
      get
      {
        // Returns null whenever the feature is off, even when a presenter was built earlier. The
        // cached instance is kept for when the feature is enabled again.
        if (!IsTstEcadExportEnabled)
        {
          return null;
        }

        // The ??= operator builds the presenter only once, on the first read made while the
        // feature is enabled.
        _exportTasksPresenter ??= new ExportTasksButtonViewModel(_tstEcadExportService, _quadatoExportModuleStateService);
        return _exportTasksPresenter;
      }
    }

    /// <summary>
    /// The export counts as enabled for any feature mode other than DefaultMode.
    /// </summary>
    public bool IsTstEcadExportEnabled => _featureService.GetMode(TstEcadAwsExportFeature.Instance) != TstEcadAwsExportFeature.DefaultMode;

    /// <summary>
    /// The tool tip for the redo action.
    /// </summary>
    public string RedoToolTip
    {
      // Joins the localized "MMB.TB.Redo" label and the pending redo description with a space. It
      // is re-notified on culture changes and on patch group changes.
      get { return $"{_textAppComponent.GetText("MMB.TB.Redo")} {_undoRedoTextAppComponent.GetRedoText()}"; }
    }

    /// <summary>
    /// Gets if the MallLogin button is shown or not.
    ///
    /// If the edition is EGH then the button is hidden.
    /// </summary>
    public bool ShowMallLogin => !_editionsService.IsEghEdition;

    /// <summary>
    /// Always false, so any element bound to it stays hidden.
    /// </summary>
    public bool ShowTestActionButton => false;

    /// <summary>
    /// The tool tip for the undo action.
    /// </summary>
    public string UndoToolTip
    {
      get { return $"{_textAppComponent.GetText("MMB.TB.Undo")} {_undoRedoTextAppComponent.GetUndoText()}"; }
    }

    public DelegateCommand ShowMessagesCommand { get; }

    #endregion

    public override void Dispose()
    {
      // Each subscription is detached only when its service reference is non-null.
      if (_stateMachineClientBusiness != null)
      {
        _stateMachineClientBusiness.Unsubscribe<DevicesSelectedState>(RefreshSideBars);
        _stateMachineClientBusiness.Unsubscribe<ProjectsSelectedState>(RefreshSideBars);
      }

      if (_commercialService != null)
      {
        _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
      }

      if (_regionService != null)
      {
        _regionService.RegionChanged -= OnRegionChanged;
      }

      if (_updateService != null)
      {
        _updateService.UpdateProgress -= OnUpdateProgress;
      }

      if (_localeAppComponent != null)
      {
        _localeAppComponent.CultureChanged -= OnCultureChanged;
      }

      if (_undoRedoTextAppComponent != null)
      {
        _undoRedoTextAppComponent.CurrentPatchGroupChanged -= OnUndoRedoPatchGroupChanged;
      }

      // Disposes the lazily created presenter if one exists, then clears the field.
      _loginPresenter?.Dispose();
      _loginPresenter = null;
    }

    /// <summary>
    /// When the language changes, both tool tips must be refreshed.
    /// </summary>
    /// <param name="sender">
    /// The object the event comes from.
    /// </param>
    /// <param name="cultureEventArgs">
    /// The culture event args.
    /// </param>
    private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
    {
      OnPropertyChanged(nameof(RedoToolTip));
      OnPropertyChanged(nameof(UndoToolTip));
    }

    private void RefreshSideBars(SelectionState selectionState)
    {
      // Visibility is always checked in the "RightSideBar" region, both for the library and for
      // each plugin side bar.
      IsLibraryVisible = _regionService.IsModuleVisible("Library", "RightSideBar");
      // The list is cleared and rebuilt on each call, so new view model instances replace the old
      // ones. The selectionState argument is not used.
      SideBarCommands.Clear();

      var sideBarModules = _pluginRepository.GetAllModules().OfType<SideBarPluginModule>();
      foreach (var sideBarModule in sideBarModules)
      {
        var sideBarCommandViewModel = new SideBarCommandViewModel(_localeAppComponent, sideBarModule);
        // Sets the initial active flag. OnRegionChanged keeps it current afterwards.
        sideBarCommandViewModel.IsSideBarActive = _regionService.IsModuleVisible(sideBarCommandViewModel.ModuleId, "RightSideBar");
        SideBarCommands.Add(sideBarCommandViewModel);
      }
    }

    /// <summary>
    /// Changes the button state, if the library become shown.
    /// </summary>
    /// <param name="sender">
    /// The object the event comes from.
    /// </param>
    /// <param name="e">
    /// The event data.
    /// </param>
    private void OnRegionChanged(object sender, RegionChangedEventArgs e)
    {
      // The library flag is re-read only when the "Library" module changed. The loop below
      // re-reads every side bar, whatever module raised the event.
      if (e.ModuleId == "Library")
      {
        IsLibraryVisible = _regionService.IsModuleVisible("Library", "RightSideBar");
      }

      foreach (var sideBar in SideBarCommands)
      {
        sideBar.IsSideBarActive = _regionService.IsModuleVisible(sideBar.ModuleId, "RightSideBar");
      }
    }

    /// <summary>
    /// A change in the mall connection can change support availability, so bindings re-read
    /// IsSupportAvailable.
    /// </summary>
    private void OnMallConnectionChanged()
    {
      OnPropertyChanged(nameof(IsSupportAvailable));
    }

    /// <summary>
    /// A new current patch group changes the undo and redo descriptions, so both tool tips are
    /// re-notified.
    /// </summary>
    private void OnUndoRedoPatchGroupChanged(IPatchGroup? obj)
    {
      OnPropertyChanged(nameof(RedoToolTip));
      OnPropertyChanged(nameof(UndoToolTip));
    }

    /// <summary>
    /// Updates the availability of an application update from its progress.
    /// </summary>
    /// <param name="args">progress and step</param>
    private void OnUpdateProgress(ProgressEventArgs args)
    {
      // FetchOnly sets IsUpdateAvailable to true and None sets it to false. Any other step leaves
      // the flag as it was, so an update stays flagged through the intermediate steps.
      switch (args.CurrentUpdateStep)
      {
        case UpdateSteps.FetchOnly:
          IsUpdateAvailable = true;
          break;

        case UpdateSteps.None:
          IsUpdateAvailable = false;
          break;
      }
    }

    private void OnShowMessagesCommandExecute()
    {
      // Resolved at execution time. Each run builds a fresh popup view model from the current
      // solution.
      var violationReceiver = ServiceLocator.Current.GetInstance<IViolationReceiver>();
      var rulesPopupViewModel = new RulesPopupViewModel(_popupService);
      var solution = _solutionGraph.GetSolution();
      // The popup shows the rule constraint violations the receiver reports for the same solution
      // object passed in.
      rulesPopupViewModel.RefreshViolations(solution, violationReceiver.GetRuleConstraintViolations(solution));
      rulesPopupViewModel.Show();
    }
  }
}

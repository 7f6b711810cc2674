/*
 * View model for an assistant that creates devices of one type. Refresh builds a new core through
 * the factory, or RefreshFromExternal takes one from the caller. Either way it subscribes to the
 * core's popup requests and builds the composition view model exposed as AssistantViewModel. A
 * popup request shows the popup in PopupArea and keeps a callback, which runs when the popup
 * closes before the popup is unhooked. CreateDevicesCommand has the factory create devices from
 * the core for the default project, then raises Finished and resets. CancelCommand only raises
 * Canceled.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Product.UserSelectionAssistant.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Cyravex.Base.Prism.SelectionTool.Services;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant.ViewModels;

public class MasterViewModel : ModuleViewModelBase
{
    public const string ApplikationModuleName = "UserSelectionAssistant";
    private readonly UserSelectionAssistantFactory _factory;
    private readonly ISolutionGraph _solutionGraph;
    private CompositionViewModel _assistantViewModel;
    private UserSelectionConfiguratorCore _core;
    /// <summary>
    /// Holds the device type id from the last Refresh. It builds HeaderTextId and is passed to
    /// CreateDevices. Reset does not clear it.
    /// </summary>
    private string _currentDeviceType;

    /// <summary>
    /// This callback is paired with the popup currently in PopupArea and is cleared in ClosePopup.
    /// </summary>
    private Action<BasePopupViewModel, PopupCloseStates> _onPopupClosedAction;
    private BasePopupViewModel _popupArea;

    /// <summary>
    /// This constructor builds the factory from a smaller set of services than the other
    /// constructor. Both wire the same two commands.
    /// </summary>
    public MasterViewModel(
        INavigationManager navigationManager,
        IMessenger messenger,
        ISolutionGraph solutionGraph,
        ITextAppComponent textApp,
        ICommercialService commercialService,
        IInfoWaitingPopUpService waitingPopupService,
        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IChangeTrackingService changeTracking,
        IDialogService dialogService,
        IUserSelectionService userSelectionService,
        IDeviceFactoryService deviceFactoryService
    )
    : base(ApplikationModuleName, null)
    {
        _solutionGraph = solutionGraph;

        CreateDevicesCommand = new DelegateCommand(OnCreateDevicesExecute);
        CancelCommand = new DelegateCommand(OnCancelCommandExecute);

        _factory = new UserSelectionAssistantFactory(changeTracking, textApp, solutionGraph, commercialService, waitingPopupService, productService, localeAppComponent, dialogService, userSelectionService, deviceFactoryService);
    }

    /// <summary>
    /// This constructor also passes the popup service, messenger, business object, settings and
    /// further services to the factory.
    /// </summary>
    public MasterViewModel(
        INavigationManager navigationManager,
        IMessenger messenger,
        ISolutionGraph solutionGraph,
        ITextAppComponent textApp,
        ICommercialService commercialService,
        IInfoWaitingPopUpService waitingPopupService,
        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IChangeTrackingService changeTracking,
        IDialogService dialogService,
        IPopupService popupService,
        IUserSelectionService userSelectionService,
        IDeviceFactoryService deviceFactoryService,
        IBusinessObject identifiable,
        IAppSettings appSettings,
        ITextProvider<string> textProvider,
        ITechnicalCompareService technicalCompareService,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService
    )
    :base(ApplikationModuleName, null)
    {
        _solutionGraph = solutionGraph;

        CreateDevicesCommand = new DelegateCommand(OnCreateDevicesExecute);
        CancelCommand = new DelegateCommand(OnCancelCommandExecute);

        _factory = new UserSelectionAssistantFactory(changeTracking, textApp, solutionGraph,
                                                     commercialService, waitingPopupService, productService, localeAppComponent, dialogService,
                                                     popupService, userSelectionService, deviceFactoryService,identifiable, appSettings,
                                                     textProvider, technicalCompareService, messenger, stateMachineClientBusiness, groupService,
                                                     catalogInfosService, accessoryTypeService, statisticsService);
    }

    public CompositionViewModel AssistantViewModel
    {
        get => _assistantViewModel;
        set
        {
            // Assigning the same instance does nothing. A different instance is refreshed before
            // the change is raised.
            if (Equals(value, _assistantViewModel))
            {
                return;
            }

            _assistantViewModel = value;

            _assistantViewModel.Refresh();
            RaisePropertyChanged(nameof(AssistantViewModel));
        }
    }

    public DelegateCommand CancelCommand { get; }
    public DelegateCommand CreateDevicesCommand { get; }

    /// <summary>
    /// For example, device type "X" gives "UserSelectionAssistant.Header.X". Before the first
    /// Refresh the value is null.
    /// </summary>
    public string HeaderTextId => _currentDeviceType is not null ? $"UserSelectionAssistant.Header.{_currentDeviceType}" : null;

    public UserSelectionConfiguratorCore Core
    {
        get => _core;
        // Unlike Refresh, this setter does not subscribe to OpenPopupRequested.
        set => _core = value;
    }

    public bool IsPartOfDialog { get; set; }

    public BasePopupViewModel PopupArea
    {
        get => _popupArea;
        set
        {
            if (Equals(value, _popupArea))
            {
                return;
            }

            _popupArea = value;
            RaisePropertyChanged(nameof(PopupArea));
            // ShowPopupArea is derived from PopupArea, so both change notifications are raised
            // together.
            RaisePropertyChanged(nameof(ShowPopupArea));
        }
    }

    public bool ShowPopupArea => PopupArea is not null;

    private void ClosePopup()
    {
        if (PopupArea is null)
        {
            return;
        }

        // The handler is unhooked before the reference is dropped, so the closed popup no longer
        // reaches this view model.
        PopupArea.PopupClosed -= OnPopupClosed;
        PopupArea = null;
        _onPopupClosedAction = null;
    }

    private void Finish()
    {
        // Finished is raised before Reset, so its handlers run while the core is still set.
        Finished?.Invoke();
        Reset();
    }

    /// <summary>
    /// The as-cast gives null when the default project is not a Project, and that null is passed on
    /// to CreateDevices.
    /// </summary>
    private Project GetCurrentProject() => _solutionGraph.GetDefaultProject() as Project;

    private void OnCancelCommandExecute()
    {
        // No Reset happens here, so the core stays until the next Refresh or Reset.
        Canceled?.Invoke();
    }

    public void OnCreateDevicesExecute()
    {
        var project = GetCurrentProject();

        _factory.CreateDevices(_core, project, _currentDeviceType);

        Finish();
    }

    private void OnOpenPopupRequested(BasePopupViewModel popup, Action<BasePopupViewModel, PopupCloseStates> onPopupClosed)
    {
        popup.PopupClosed += OnPopupClosed;

        PopupArea = popup;
        _onPopupClosedAction = onPopupClosed;
    }

    private void OnPopupClosed(PopupCloseStates state, object _2)
    {
        // The callback receives PopupArea while it is still set, because ClosePopup clears it only
        // afterwards. The second argument is ignored.
        _onPopupClosedAction?.Invoke(PopupArea, state);

        ClosePopup();
    }

    public event Action Canceled;

    public event Action Finished;

    public void Refresh(string deviceTypeId)
    {
        // Reset runs first, so the previous core is unsubscribed and reset before it is replaced.
        Reset();

        _currentDeviceType = deviceTypeId;

        _core = _factory.CreateCore(deviceTypeId);
        _core.OpenPopupRequested += OnOpenPopupRequested;

        AssistantViewModel = _factory.CreateAssistantViewModel(_core, deviceTypeId);

        // base.Refresh runs last, after the core and AssistantViewModel are in place.
        base.Refresh();
    }

    public void RefreshFromExternal(string deviceTypeId, UserSelectionConfiguratorCore core)
    {
        // The core supplied here is treated as owned: a later Reset unsubscribes from it and calls
        // its Reset.
        Reset();

        _currentDeviceType = deviceTypeId;

        _core = core;
        _core.OpenPopupRequested += OnOpenPopupRequested;

        AssistantViewModel = _factory.CreateAssistantViewModel(_core, deviceTypeId);

        base.Refresh();
    }

    public override void Reset()
    {
        // A null core is skipped, and base.Reset runs in both cases.
        if (_core is not null)
        {
            _core.OpenPopupRequested -= OnOpenPopupRequested;
            _core.Reset();
        }

        _core = null;
        base.Reset();
    }

    /// <summary>
    /// Returns the factory's Identifiable property unchanged.
    /// </summary>
    public Identifiable GetPersistedIdentifiable() => _factory.Identifiable;
}

/*
 * Hosts the project restorer in two places: a master view model registered with the navigation
 * manager, and a modal dialog opened when the application state machine selects "ProjectRestorer"
 * in a dialog. Initialize must run before any handler, because it creates the master view model
 * that those handlers use. When the dialog view model signals closing, the module disposes it. It
 * then sends the state machine back to the background module, or to waiting for input if no module
 * is known.
 */
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.ProjectRestorer.ViewModels;
using Cyravex.SelectionTool.Program.Modules.ProjectRestorer.Views;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.ProjectRestorer;

public class ProjectRestorerModule : IModule
{
	private readonly IDialogService _dialogService;

	private readonly IMessenger _messenger;

	private readonly INavigationManager _navigationManager;

	private readonly IStateMachineClientApplication _stateMachineClientApplication;

	private readonly IAutoSaveService _autoSaveService;

	/// <summary>
	/// Copy of the background module taken when the dialog opens. It is cleared at the start of
	/// every dialog state, so a rejected state leaves no stale value.
	/// </summary>
	private string _lastBackgroundAppModule;

	private ModuleInDialogSelectedState _lastDialogState;

	private MasterViewModel? _masterViewModel;

	private ProjectRestorerDialogViewModel? _projectRestorerDialogViewModel;

	private IPopupService? _popupService;

	public ProjectRestorerModule(INavigationManager navigationManager, IDialogService dialogService, IMessenger messenger, IStateMachineClientApplication stateMachineClientApplication, IAutoSaveService autoSaveService, IPopupService popupService)
	{
		_navigationManager = navigationManager;
		_dialogService = dialogService;
		_messenger = messenger;
		_stateMachineClientApplication = stateMachineClientApplication;
		_autoSaveService = autoSaveService;
		_popupService = popupService;
	}

	public void Initialize()
	{
		_masterViewModel = new MasterViewModel(_dialogService, _popupService);
		_navigationManager.RegisterModule("ProjectRestorer", _masterViewModel);
		_stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnModuleInDialogSelectedState, (ModuleInDialogSelectedState state) => state.AppModule == "ProjectRestorer");
		_stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnMoudleInPortalSelectedState, (ModuleInPortalSelectedState state) => state.AppModule == "ProjectRestorer");
		// Unselection resets the master view model, which detaches it from auto-save change
		// events.
		_messenger.Subscribe(OnAppModuleUnselectedTechMessage, (AppModuleUnselectedTechMessage message) => message.AppModule == "ProjectRestorer");
	}

	private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
	{
		if (message.AppModule == "ProjectRestorer")
		{
			_masterViewModel.Reset();
		}
	}

	private void OnModuleInDialogSelectedState(ModuleInDialogSelectedState state)
	{
		_lastBackgroundAppModule = string.Empty;
		if (null == state || state.AppModule != "ProjectRestorer")
		{
			return;
		}
		_lastDialogState = state;
		_lastBackgroundAppModule = _lastDialogState.BackgroundAppModule;
		_projectRestorerDialogViewModel = new ProjectRestorerDialogViewModel(_dialogService, _autoSaveService, _popupService);
		_projectRestorerDialogViewModel.Refresh();
		// Only CloseSignal notifications are acted on; see OnPropertyChanged.
		_projectRestorerDialogViewModel.PropertyChanged += OnPropertyChanged;
		_dialogService.ShowModalDialog<ProjectRestorerDialogView>(null, _projectRestorerDialogViewModel);
	}

	private void OnMoudleInPortalSelectedState(ModuleInPortalSelectedState state)
	{
		if (state.AppModule == "ProjectRestorer")
		{
			_masterViewModel.Refresh();
		}
	}

	private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		if (!(e.PropertyName == "CloseSignal"))
		{
			return;
		}
		// The handler is removed on the first CloseSignal notification, before its value is
		// checked.
		_projectRestorerDialogViewModel.PropertyChanged -= OnPropertyChanged;
		if (!_projectRestorerDialogViewModel.CloseSignal)
		{
			return;
		}
		_projectRestorerDialogViewModel.Dispose();
		_projectRestorerDialogViewModel = null;
		if (null != _lastDialogState)
		{
			// Falls back to the copy saved when the dialog opened. Any non-empty module leads to a
			// ProjectModuleSelectedTechMessage whatever the state's View is, unlike the print
			// dialog.
			string text = (string.IsNullOrEmpty(_lastDialogState.BackgroundAppModule) ? _lastBackgroundAppModule : _lastDialogState.BackgroundAppModule);
			if (!string.IsNullOrEmpty(text))
			{
				_stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, text));
			}
			else
			{
				_stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
			}
		}
	}
}

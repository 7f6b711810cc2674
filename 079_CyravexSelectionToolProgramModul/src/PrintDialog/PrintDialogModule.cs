/*
 * Opens the print popup when the application state machine reports the "PrintDialog" module
 * selected in a dialog, then hands control back to the module that was in the background.
 * Initialize sets up two subscriptions. Dialog-selection states drive the popup. A business
 * SolutionCreatedState replaces both caches, so cached print data and formats last for one
 * solution and are shared by every popup opened during it.
 */
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Cache;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Program.Modules.PrintDialog.View;
using Cyravex.SelectionTool.Program.Modules.PrintDialog.ViewModel;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.SelectionTool.Program.Modules.PrintDialog;

public class PrintDialogModule : IModule
{
	private readonly IPopupService _popupService;

	private readonly IStateMachineClientApplication _stateMachineClientApplication;

	private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

	/// <summary>
	/// Kept after the popup opens so SendMessageAfterPopupClosed can read the View and
	/// BackgroundAppModule of the state that opened it.
	/// </summary>
	private ModuleInDialogSelectedState _lastDialogState;

	private PrintPopupViewModel _printPopupViewModel;

	/// <summary>
	/// Handed to each new PrintPopupViewModel. On a new solution it is replaced rather than
	/// cleared, so a view model created earlier keeps the old instance.
	/// </summary>
	private ICache<string, bool> _printDataCache;

	private ICache<string, PrintFormats> _printFormatsCache;

	public PrintDialogModule(IStateMachineClientApplication stateMachineClientApplication, IPopupService popupService)
	{
		_stateMachineClientApplication = stateMachineClientApplication;
		_popupService = popupService;
		_stateMachineClientBusiness = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
		_printDataCache = new Cache<string, bool>();
		_printFormatsCache = new Cache<string, PrintFormats>();
	}

	private void OnPrintDialogModuleSelectedState(ModuleInDialogSelectedState state)
	{
		// Repeats the filter passed in Initialize, so a call with any other module does nothing.
		if (state.AppModule != "PrintDialog")
		{
			return;
		}
		_printPopupViewModel = new PrintPopupViewModel(_printDataCache, _printFormatsCache, _stateMachineClientBusiness);
		_lastDialogState = state;
		_printPopupViewModel.Refresh(state.AdditionalInformation, state.BackgroundAppModule);
		// The steps below run once ShowModal returns. With no popup service the popup is skipped,
		// but the follow-up message is still sent and the view model is still reset.
		_popupService?.ShowModal<PrintDialogView>(_printPopupViewModel, null);
		SendMessageAfterPopupClosed();
		_printPopupViewModel.Reset();
		_printPopupViewModel = null;
	}

	private void SendMessageAfterPopupClosed()
	{
		Message message;
		// Example: View "Portal" with BackgroundAppModule "X" yields a
		// PortalModuleSelectedTechMessage for "X". An empty background module, or any View other
		// than "Project" or "Portal", leaves the application waiting for input.
		if (!string.IsNullOrEmpty(_lastDialogState?.BackgroundAppModule))
		{
			if (_lastDialogState.View == "Project")
			{
				message = new ProjectModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule);
			}
			else if (_lastDialogState.View == "Portal")
			{
				message = new PortalModuleSelectedTechMessage(this, _lastDialogState.BackgroundAppModule);
			}
			else
			{
				message = new ApplicationWaitingForInputMessage(this);
			}
		}
		else
		{
			message = new ApplicationWaitingForInputMessage(this);
		}
		_stateMachineClientApplication.Process(message);
	}

	public void Initialize()
	{
		_stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnPrintDialogModuleSelectedState, (ModuleInDialogSelectedState state) => state.AppModule == "PrintDialog");
		_stateMachineClientBusiness.Subscribe<SolutionCreatedState>(OnSolutionCreated);
	}

	private void OnSolutionCreated(SolutionCreatedState state)
	{
		_printFormatsCache = new Cache<string, PrintFormats>();
		_printDataCache = new Cache<string, bool>();
	}
}

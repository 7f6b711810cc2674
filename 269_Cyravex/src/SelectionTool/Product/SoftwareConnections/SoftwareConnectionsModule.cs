/*
 * Builds six software-connection view models and registers each with the navigation manager under
 * a fixed string key. Each one is tied to the selection events for its key. When the state machine
 * enters a project-selected or portal-selected state for a key, the matching view model is
 * refreshed; when the messenger delivers an unselected message for that key, that view model is
 * reset. All view models are built from the same six injected services held by the module. None of
 * this wiring exists until Initialize runs, and each setup step assigns its view model field
 * before subscribing, so the handlers find the field already set.
 */
using System;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master;
using Cyravex.Talnedor.Product.SoftwareConnections.ViewModel.Master;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Cyravex.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.SoftwareConnections
{
	public class SoftwareConnectionsModule : IModule
	{
		private readonly IMessenger _messenger;
		private readonly INavigationManager _navigationManager;
		private readonly IStateMachineClientApplication _stateMachine;
		private readonly IPopupService _popupService;
		/// <summary>
		/// These view model fields stay null until Initialize creates them; each is paired with one
		/// key string used for registration, both subscription filters and its two handlers.
		/// </summary>
		private BaseMasterViewModel _automationSoftwareViewModel;
		private BaseMasterViewModel _engineeringSoftwareViewModel;
		private BaseMasterViewModel _fieldPgViewModel;
		private BaseMasterViewModel _generalConnectionsViewModel;
		private BaseMasterViewModel _runtimeSoftwareViewModel;
		private BraridexRemoteConnectViewModel _braridexRemoteConnectViewModel;
		private readonly ISolutionGraph _solutionGraph;
		private readonly IProductService _productService;
		private readonly ILocaleAppComponent _localeAppComponent;
		private readonly ITextAppComponent _textAppComponent;
		private readonly IChangeTrackingService _changeTrackingService;

		/// <summary>
		/// Only stores the injected services and calls none of them, so constructing the module
		/// registers nothing and subscribes to no events.
		/// </summary>
		public SoftwareConnectionsModule(INavigationManager navigationManager, IMessenger messenger,
			IStateMachineClientApplication stateMachineClientApplication, IPopupService popupService,
			ISolutionGraph solutionGraph, IProductService productService,
			ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent,
			IChangeTrackingService changeTrackingService)
		{
			_navigationManager = navigationManager;
			_stateMachine = stateMachineClientApplication;
			_popupService = popupService;
			_solutionGraph = solutionGraph;
			_productService = productService;
			_localeAppComponent = localeAppComponent;
			_textAppComponent = textAppComponent;
			_changeTrackingService = changeTrackingService;
			_messenger = messenger;
		}

		/// <summary>
		/// Each step works on its own field and key, so no step reads another's result; the order
		/// decides only the sequence in which registrations and subscriptions are made.
		/// </summary>
		public void Initialize()
		{
			InitializeAutomationSoftware();
			InitializeEngineeringSoftware();
			InitializeGeneralConnections();
			InitializeRuntimeSoftware();
			InitializeFieldPg();
			InitializeBraridexRemoteConnect();
		}

		/// <summary>
		/// Creates, registers under "BraridexRemoteConnect", then subscribes, in that order, so the
		/// field is assigned before any handler that reads it can be reached.
		/// </summary>
		private void InitializeBraridexRemoteConnect()
		{
			_braridexRemoteConnectViewModel = new BraridexRemoteConnectViewModel(_popupService, _solutionGraph, _productService,
				_localeAppComponent, _textAppComponent, _changeTrackingService);
			_navigationManager.RegisterModule("BraridexRemoteConnect", _braridexRemoteConnectViewModel);
			// One handler serves both the project and the portal selected states; the lambda
			// limits delivery to states whose AppModule equals this key.
			_stateMachine.Subscribe<ModuleInProjectSelectedState>(OnBraridexSelectedState,
				state => IsThisModule(state.AppModule, "BraridexRemoteConnect"));
			_stateMachine.Subscribe<ModuleInPortalSelectedState>(OnBraridexSelectedState,
				state => IsThisModule(state.AppModule, "BraridexRemoteConnect"));
			// Unselection comes through the messenger rather than the state machine, filtered the
			// same way, and leads to Reset instead of Refresh.
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnBraridexUnselectedState,
				message => IsThisModule(message.AppModule, "BraridexRemoteConnect"));
		}

		/// <summary>
		/// The key "AutomationSoftwareConnections" must match the literal checked in
		/// OnAutomationSelectedState and OnAutomationUnselectedState; if the two differed, the
		/// handler check would drop every event the subscription filter let through.
		/// </summary>
		private void InitializeAutomationSoftware()
		{
			_automationSoftwareViewModel = new AutomationSoftwareViewModel(_popupService, _solutionGraph, _productService,
				_localeAppComponent, _textAppComponent, _changeTrackingService);
			_navigationManager.RegisterModule("AutomationSoftwareConnections", _automationSoftwareViewModel);
			_stateMachine.Subscribe<ModuleInProjectSelectedState>(OnAutomationSelectedState,
				state => IsThisModule(state.AppModule, "AutomationSoftwareConnections"));
			_stateMachine.Subscribe<ModuleInPortalSelectedState>(OnAutomationSelectedState,
				state => IsThisModule(state.AppModule, "AutomationSoftwareConnections"));
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAutomationUnselectedState,
				message => IsThisModule(message.AppModule, "AutomationSoftwareConnections"));
		}

		private void InitializeEngineeringSoftware()
		{
			_engineeringSoftwareViewModel = new EngineeringSoftwareViewModel(_popupService, _solutionGraph, _productService,
				_localeAppComponent, _textAppComponent, _changeTrackingService);
			_navigationManager.RegisterModule("EngineeringSoftwareConnections", _engineeringSoftwareViewModel);
			_stateMachine.Subscribe<ModuleInProjectSelectedState>(OnEngineeringSelectedState,
				state => IsThisModule(state.AppModule, "EngineeringSoftwareConnections"));
			_stateMachine.Subscribe<ModuleInPortalSelectedState>(OnEngineeringSelectedState,
				state => IsThisModule(state.AppModule, "EngineeringSoftwareConnections"));
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnEngineeringUnselectedState,
				message => IsThisModule(message.AppModule, "EngineeringSoftwareConnections"));
		}

		private void InitializeFieldPg()
		{
			_fieldPgViewModel = new FieldPgViewModel(_popupService, _solutionGraph, _productService,
				_localeAppComponent, _textAppComponent, _changeTrackingService);
			_navigationManager.RegisterModule("FieldPg", _fieldPgViewModel);
			_stateMachine.Subscribe<ModuleInProjectSelectedState>(OnFieldPgSelectedState,
				state => IsThisModule(state.AppModule, "FieldPg"));
			_stateMachine.Subscribe<ModuleInPortalSelectedState>(OnFieldPgSelectedState,
				state => IsThisModule(state.AppModule, "FieldPg"));
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnFieldPgUnselectedState,
				message => IsThisModule(message.AppModule, "FieldPg"));
		}

		private void InitializeGeneralConnections()
		{
			_generalConnectionsViewModel = new GeneralConnectionsViewModel(_popupService, _solutionGraph, _productService,
				_localeAppComponent, _textAppComponent, _changeTrackingService);
			_navigationManager.RegisterModule("GeneralConnections", _generalConnectionsViewModel);
			_stateMachine.Subscribe<ModuleInProjectSelectedState>(OnGeneralConnectionsSelectedState,
				state => IsThisModule(state.AppModule, "GeneralConnections"));
			_stateMachine.Subscribe<ModuleInPortalSelectedState>(OnGeneralConnectionsSelectedState,
				state => IsThisModule(state.AppModule, "GeneralConnections"));
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnGeneralConnectionsUnselectedState,
				message => IsThisModule(message.AppModule, "GeneralConnections"));
		}

		private void InitializeRuntimeSoftware()
		{
			_runtimeSoftwareViewModel = new RuntimeSoftwareViewModel(_popupService, _solutionGraph, _productService,
				_localeAppComponent, _textAppComponent, _changeTrackingService);
			_navigationManager.RegisterModule("RuntimeSoftwareConnections", _runtimeSoftwareViewModel);
			_stateMachine.Subscribe<ModuleInProjectSelectedState>(OnRuntimeSelectedState,
				state => IsThisModule(state.AppModule, "RuntimeSoftwareConnections"));
			_stateMachine.Subscribe<ModuleInPortalSelectedState>(OnRuntimeSelectedState,
				state => IsThisModule(state.AppModule, "RuntimeSoftwareConnections"));
			_messenger.Subscribe<AppModuleUnselectedTechMessage>(OnRuntimeUnselectedState,
				message => IsThisModule(message.AppModule, "RuntimeSoftwareConnections"));
		}

		/// <summary>
		/// Plain string == comparison, which is ordinal and case-sensitive: "FieldPg" matches
		/// "FieldPg" but not "fieldpg", and a null appModule matches nothing because every key
		/// passed in is a non-null literal.
		/// </summary>
		private static bool IsThisModule(string appModule, string thisAppModule)
		{
			return appModule == thisAppModule;
		}

		/// <summary>
		/// The key check repeats the subscription filter, so the handler ignores other modules'
		/// states even if it is invoked without that filter; the ?. skips Refresh while the field
		/// is still null.
		/// </summary>
		private void OnAutomationSelectedState(ApplicationModuleSelectedState state)
		{
			if (!IsThisModule(state.AppModule, "AutomationSoftwareConnections"))
				return;
			_automationSoftwareViewModel?.Refresh();
		}

		private void OnBraridexSelectedState(ApplicationModuleSelectedState state)
		{
			if (!IsThisModule(state.AppModule, "BraridexRemoteConnect"))
				return;
			_braridexRemoteConnectViewModel?.Refresh();
		}

		/// <summary>
		/// Unlike the selected handlers, this calls Reset with no null check, so it depends on
		/// Initialize having set the field, which holds for any message delivered after
		/// InitializeAutomationSoftware subscribed.
		/// </summary>
		private void OnAutomationUnselectedState(AppModuleUnselectedTechMessage message)
		{
			if (!IsThisModule(message.AppModule, "AutomationSoftwareConnections"))
				return;
			_automationSoftwareViewModel.Reset();
		}

		private void OnBraridexUnselectedState(AppModuleUnselectedTechMessage message)
		{
			if (!IsThisModule(message.AppModule, "BraridexRemoteConnect"))
				return;
			_braridexRemoteConnectViewModel.Reset();
		}

		private void OnEngineeringSelectedState(ApplicationModuleSelectedState state)
		{
			if (!IsThisModule(state.AppModule, "EngineeringSoftwareConnections"))
				return;
			_engineeringSoftwareViewModel?.Refresh();
		}

		private void OnEngineeringUnselectedState(AppModuleUnselectedTechMessage message)
		{
			if (!IsThisModule(message.AppModule, "EngineeringSoftwareConnections"))
				return;
			_engineeringSoftwareViewModel.Reset();
		}

		private void OnFieldPgSelectedState(ApplicationModuleSelectedState state)
		{
			if (!IsThisModule(state.AppModule, "FieldPg"))
				return;
			_fieldPgViewModel?.Refresh();
		}

		private void OnFieldPgUnselectedState(AppModuleUnselectedTechMessage message)
		{
			if (!IsThisModule(message.AppModule, "FieldPg"))
				return;
			_fieldPgViewModel.Reset();
		}

		/// <summary>
		/// Same shape as the other selected handlers: a state for any other key returns early, e.g.
		/// a "FieldPg" state leaves the general connections view model untouched.
		/// </summary>
		private void OnGeneralConnectionsSelectedState(ApplicationModuleSelectedState state)
		{
			if (!IsThisModule(state.AppModule, "GeneralConnections"))
				return;
			_generalConnectionsViewModel?.Refresh();
		}

		private void OnGeneralConnectionsUnselectedState(AppModuleUnselectedTechMessage message)
		{
			if (!IsThisModule(message.AppModule, "GeneralConnections"))
				return;
			_generalConnectionsViewModel.Reset();
		}

		private void OnRuntimeSelectedState(ApplicationModuleSelectedState state)
		{
			if (!IsThisModule(state.AppModule, "RuntimeSoftwareConnections"))
				return;
			_runtimeSoftwareViewModel?.Refresh();
		}

		/// <summary>
		/// Last of the paired handlers; a message whose AppModule is anything other than
		/// "RuntimeSoftwareConnections" returns before Reset, leaving the runtime view model as it
		/// was.
		/// </summary>
		private void OnRuntimeUnselectedState(AppModuleUnselectedTechMessage message)
		{
			if (!IsThisModule(message.AppModule, "RuntimeSoftwareConnections"))
				return;
			_runtimeSoftwareViewModel.Reset();
		}
	}
}

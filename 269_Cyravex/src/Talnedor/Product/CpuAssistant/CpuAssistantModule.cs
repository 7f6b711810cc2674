/*
 * Wires the CPU assistant feature into the module host. Initialize builds one CpuAssistantCore
 * from the injected services and passes it to a motion-control view model and a safety view model,
 * and registers both with the navigation manager under their module names. It then registers a
 * repair action with the solution graph repair service and adds a rules provider to the rules
 * manager. Last, it subscribes to application states and messenger messages, which route selection
 * to Refresh and unselection to Reset on the matching view model.
 */
using System;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Rules;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Runtime.Failsafe;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules;
using Cyravex.Talnedor.Product.CpuAssistant.MotionControl.ViewModels;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using ITextProvider = Cyravex.Text.ITextProvider<string>;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.CpuAssistant
{
    /// <summary>
    /// The constructor only stores services; nothing is created, registered or subscribed until the
    /// host calls Initialize.
    /// </summary>
    public class CpuAssistantModule : IModule
    {
        private readonly IStateMachineClientApplication _applicationStateMachineClient;
        private readonly IStateMachineClientBusiness _businessStateMachineClient;
        private readonly IMessenger _messenger;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly ITextProvider _textProvider;
        private readonly IPopupService _popupService;
        private readonly ILocaleAppComponent _cultureService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IConfigurationWizardService _configurationWizardService;
        private readonly IMlfbSearchService _mlfbSearchService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IRulesManager _rulesManager;
        private readonly ICpuLoadCalculatorFactory _cpuLoadCalculatorFactory;
        private readonly INavigationManager _navigationManager;
        private readonly IProductService _productService;
        /// <summary>
        /// Not readonly because InitMotionControl creates it lazily; it stays null until Initialize
        /// runs, and the selection handlers dereference it without a null check.
        /// </summary>
        private MasterViewModel _motionControlMasterViewModel;
        /// <summary>
        /// Created lazily in InitSafety, like the motion-control view model, and likewise
        /// dereferenced unchecked by the handlers.
        /// </summary>
        private Safety.ViewModels.MasterViewModel _safetyMasterViewModel;
        private readonly ISolutionGraphRepairService _solutionGraphRepairService;
        private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
        private readonly IDialogService _dialogService;
        private readonly IPrintManager _printManager;
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Passed only to the rules provider in Initialize.
        /// </summary>
        private readonly IMotionControlAccessorProvider _accessorProvider;
        /// <summary>
        /// Passed only to the CpuAssistantCore. It comes from a separate constructor parameter of
        /// the same interface type as _accessorProvider.
        /// </summary>
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _compareService;

        /// <summary>
        /// Each parameter is copied into its field with no null checks, so a null service only
        /// fails later, when Initialize or a handler uses it.
        /// </summary>
        public CpuAssistantModule(INavigationManager navigationManager,
            IProductService productService,
            IStateMachineClientApplication applicationStateMachineClient,
            IStateMachineClientBusiness businessStateMachineClient,
            IMessenger messenger,
            ISolutionGraph solutionGraph,
            IChangeTrackingService changeTrackingService,
            ITextProvider textProvider,
            IPopupService popupService,
            ILocaleAppComponent cultureService,
            IAccessoryTypeService accessoryTypeService,
            IConfigurationWizardService configurationWizardService,
            IMlfbSearchService mlfbSearchService,
            IUserSelectionService userSelectionService,
            IRulesManager rulesManager,
            ICpuLoadCalculatorFactory cpuLoadCalculatorFactory,
            ISolutionGraphRepairService solutionGraphRepairService,
            IInfoWaitingPopUpService infoWaitingPopUpService,
            IDialogService dialogService,
            IPrintManager printManager,
            IConfiguration configuration,
            IMotionControlAccessorProvider accessorProvider,
            IMotionControlAccessorProvider motionControlAccessorProvider,
            ICommercialService commercialService,
            ITechnicalCompareService compareService)
        {
            _navigationManager = navigationManager;
            _productService = productService;
            _applicationStateMachineClient = applicationStateMachineClient;
            _businessStateMachineClient = businessStateMachineClient;
            _messenger = messenger;
            _solutionGraph = solutionGraph;
            _changeTrackingService = changeTrackingService;
            _textProvider = textProvider;
            _popupService = popupService;
            _cultureService = cultureService;
            _accessoryTypeService = accessoryTypeService;
            _configurationWizardService = configurationWizardService;
            _mlfbSearchService = mlfbSearchService;
            _userSelectionService = userSelectionService;
            _rulesManager = rulesManager;
            _cpuLoadCalculatorFactory = cpuLoadCalculatorFactory;
            _solutionGraphRepairService = solutionGraphRepairService;
            _infoWaitingPopUpService = infoWaitingPopUpService;
            _dialogService = dialogService;
            _printManager = printManager;
            _configuration = configuration;
            _accessorProvider = accessorProvider;
            _motionControlAccessorProvider = motionControlAccessorProvider;
            _commercialService = commercialService;
            _compareService = compareService;
        }

        /// <summary>
        /// The view model is built only on the first call and reused afterwards. RegisterModule,
        /// however, is called on every call with the same instance.
        /// </summary>
        private void InitMotionControl(INavigationManager navigationManager, ICpuAssistantCore core)
        {
            if (_motionControlMasterViewModel == null)
            {
                _motionControlMasterViewModel = new MasterViewModel(core, _dialogService,
                    _textProvider, _commercialService, _compareService);
            }

            // This literal equals MasterViewModel.ApplicationModuleName, which IsThisModule and
            // both switch statements compare against, so the two must change together.
            navigationManager.RegisterModule("MotionControlCpuAssistant", _motionControlMasterViewModel);
        }

        private void InitSafety(INavigationManager navigationManager, ICpuAssistantCore core)
        {
            if (_safetyMasterViewModel == null)
            {
                _safetyMasterViewModel = new Safety.ViewModels.MasterViewModel(core, _dialogService,
                    _textProvider, _commercialService, _compareService);
            }

            // This literal equals Safety.ViewModels.MasterViewModel.ApplicationModuleName and must
            // change together with it for the same reason.
            navigationManager.RegisterModule("SafetyCpuAssistant", _safetyMasterViewModel);
        }

        /// <summary>
        /// Acts as the filter for all three subscriptions. For example, "SafetyCpuAssistant" gives
        /// true and any other module name gives false, so the handlers only see names their
        /// switches handle.
        /// </summary>
        private static bool IsThisModule(string appModule)
        {
            return Safety.ViewModels.MasterViewModel.ApplicationModuleName == appModule || MasterViewModel.ApplicationModuleName == appModule;
        }

        /// <summary>
        /// Takes the common state type so that one method can serve both the project and the portal
        /// selection subscriptions. Each case refreshes only the view model whose name matched.
        /// </summary>
        private void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
        {
            // Case labels need compile-time constants, which is why both ApplicationModuleName
            // members are const. A name matching neither case does nothing.
            switch (state.AppModule)
            {
                case Safety.ViewModels.MasterViewModel.ApplicationModuleName:
                    {
                        _safetyMasterViewModel.Refresh();
                        break;
                    }

                case MasterViewModel.ApplicationModuleName:
                    {
                        _motionControlMasterViewModel.Refresh();
                        break;
                    }
            }
        }

        /// <summary>
        /// Mirrors the selection handler: it calls Reset on the view model named in the message and
        /// ignores any other name.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            switch (message.AppModule)
            {
                case Safety.ViewModels.MasterViewModel.ApplicationModuleName:
                    {
                        _safetyMasterViewModel.Reset();
                        break;
                    }

                case MasterViewModel.ApplicationModuleName:
                    {
                        _motionControlMasterViewModel.Reset();
                        break;
                    }
            }
        }

        /// <summary>
        /// Selection arrives through the application state machine in a project and a portal
        /// variant, while unselection arrives as a messenger message. All three are filtered by
        /// IsThisModule before a handler runs.
        /// </summary>
        private void RegisterAppStates(IStateMachineClientApplication applicationStateMachineClient,
            IMessenger messenger)
        {
            applicationStateMachineClient.Subscribe<ModuleInProjectSelectedState>(OnAppModuleSelectedState,
                state => IsThisModule(state.AppModule));

            applicationStateMachineClient.Subscribe<ModuleInPortalSelectedState>(OnAppModuleSelectedState,
                state => IsThisModule(state.AppModule));


            messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage,
                message => IsThisModule(message.AppModule));
        }

        /// <summary>
        /// The order matters. Both view models must exist before RegisterAppStates subscribes
        /// handlers that dereference them.
        /// </summary>
        public void Initialize()
        {
            // A single core instance is shared by both view models and is built with
            // _motionControlAccessorProvider.
            var cpuAssistantCore = new CpuAssistantCore(_productService,
                _businessStateMachineClient, _solutionGraph, _changeTrackingService,
                _textProvider, _cultureService, _accessoryTypeService, _configurationWizardService,
                _mlfbSearchService, _userSelectionService,
                _cpuLoadCalculatorFactory, _infoWaitingPopUpService,  _printManager, _configuration, _motionControlAccessorProvider, _dialogService,
                _popupService);

            InitMotionControl(_navigationManager, cpuAssistantCore);
            InitSafety(_navigationManager, cpuAssistantCore);

            //repairer
            var cpuAssistantRepairer = new CpuAssistantRepairer(
                new MotionControlDeviceAnalyzer(),
                new FailsafeDeviceAnalyzer(_solutionGraph, _productService, _cpuLoadCalculatorFactory)
            );

            // Only the GetRepairAction method group is registered. The delegate holds the repairer
            // instance, so it stays alive without a field.
            _solutionGraphRepairService.Regist(cpuAssistantRepairer.GetRepairAction);

            // The rules provider receives _accessorProvider, unlike the core.
            _rulesManager.Add(new CpuAssistantRulesProvider(_productService, _cpuLoadCalculatorFactory, _accessorProvider));
            // Runs last so that Refresh and Reset never target a view model that is still null.
            RegisterAppStates(_applicationStateMachineClient, _messenger);
        }
    }
}

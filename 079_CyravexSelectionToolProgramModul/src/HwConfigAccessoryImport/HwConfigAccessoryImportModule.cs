/*
 * Opens the accessory import dialog when the state machine selects the module named by
 * HwConfigAccessoryImportViewModel.ApplikationModuleName, and hands control back when the dialog
 * is done. Initialize registers the subscription. The state handler checks that the state carries
 * a sequence of HwConfigImportDevice, builds a view model from it and the injected services, and
 * shows that view model in a modal HwConfigAccessoryImportWindow. The current view model and the
 * state that opened it are kept in fields. When the view model raises its close signal, the module
 * detaches and disposes it, then sends a message chosen from the stored state.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.View;
using Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.ViewModel;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport
{
    /// <summary>
    /// Prism module for the HW configuration accessory imports. It shows the window when the
    /// <see cref="ModuleInDialogSelectedState"/> of <see cref="HwConfigAccessoryImportViewModel"/> is selected.
    /// </summary>
    public class HwConfigAccessoryImportModule : IModule
    {
        #region Private Fields

        private readonly IMessenger _messenger;
        private readonly IDialogService _dialogService;
        private readonly IProductService _productService;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IHwConfigImportService _hwConfigImportService;
        private readonly IRulesEngineFactory _rulesEngineFactory;
        private readonly IRuleViolationsInformationService _ruleViolationsInformationService;

        /// <summary>
        /// Both are set when the dialog opens; on close the view model is cleared, while the last
        /// state is kept so the close handler can choose where to return.
        /// </summary>
        private HwConfigAccessoryImportViewModel _ddsViewModel;
        private ModuleInDialogSelectedState _lastDialogState;

        #endregion Private Fields

        #region Public Constructors

        public HwConfigAccessoryImportModule(IMessenger messenger, IDialogService dialogService,
            IProductService productService,
            IStateMachineClientApplication stateMachineClientApplication,
            ILocaleAppComponent localeAppComponent,
            IHwConfigImportService hwConfigImportService,
            IRulesEngineFactory rulesEngineFactory,
            IRuleViolationsInformationService ruleViolationsInformationService)
        {
            _messenger = messenger;
            _dialogService = dialogService;
            _productService = productService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _localeAppComponent = localeAppComponent;
            _hwConfigImportService = hwConfigImportService;
            _rulesEngineFactory = rulesEngineFactory;
            _ruleViolationsInformationService = ruleViolationsInformationService;
        }

        #endregion Public Constructors

        #region Public Methods

        public void Initialize()
        {
            // The filter passes only states whose AppModule matches the view model's module name,
            // and the handler checks the same name again.
            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(
                OnHwConfigAccessoryImportModuleSelectedState,
                state =>
                    state.AppModule == HwConfigAccessoryImportViewModel.ApplikationModuleName);
        }

        #endregion Public Methods

        #region Private Methods

        private void OnDdModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the close signal matters here; every other property change from the view model
            // is ignored.
            if (e.PropertyName == HwConfigAccessoryImportViewModel.CloseSignalChanged)
            {
                // The handler is detached before disposing, so the disposed instance can no longer
                // call back into this module. The field is nulled so that a later state builds a
                // new view model.
                _ddsViewModel.PropertyChanged -= OnDdModelPropertyChanged;
                _ddsViewModel.Dispose();
                _ddsViewModel = null;

                // Control returns to a project or portal view only when the dialog was opened over
                // a background module other than OrderList. With no stored state, an empty
                // background module or OrderList, the application goes back to waiting for input.
                if (!string.IsNullOrEmpty(_lastDialogState?.BackgroundAppModule) &&
                    _lastDialogState.BackgroundAppModule != "OrderList")
                {
                    // Both views are re-entered at ProjectDeviceProperties; any other View value
                    // sends no message at all.
                    switch (_lastDialogState.View)
                    {
                        case "Project":
                            _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this,
                                "ProjectDeviceProperties"));
                            break;
                        case "Portal":
                            _stateMachineClientApplication.Process(new PortalModuleSelectedTechMessage(this,
                                "ProjectDeviceProperties"));
                            break;
                    }
                }
                else
                {
                    _stateMachineClientApplication.Process(new ApplicationWaitingForInputMessage(this));
                }
            }
        }

        private void OnHwConfigAccessoryImportModuleSelectedState(ModuleInDialogSelectedState state)
        {
            if (state.AppModule == HwConfigAccessoryImportViewModel.ApplikationModuleName)
            {
                // A missing payload, or one of the wrong type, stops the dialog from opening by
                // throwing before any field is changed.
                if (state.AdditionalInformation is null)
                {
                    throw new HwConfigAccessoryImportException("state AdditionalInformation is null");
                }

                // The as-cast gives null for any other payload type, and the next check turns that
                // null into an exception.
                var hwConfigImportDevices = state.AdditionalInformation as IEnumerable<HwConfigImportDevice>;

                if (hwConfigImportDevices is null)
                {
                    throw new HwConfigAccessoryImportException(
                        "AdditionalInformation is not of type IEnumerable<HwConfigImportDevice>");
                }

                // Stored so the close handler can later pick the return route from its
                // BackgroundAppModule and View.
                _lastDialogState = state;
                // The view model's constructor runs the device import and rule checks right away,
                // before the dialog is shown.
                _ddsViewModel = new HwConfigAccessoryImportViewModel(_messenger, _productService, _hwConfigImportService,
                    _localeAppComponent, _rulesEngineFactory, _ruleViolationsInformationService,
                    hwConfigImportDevices);
                // Subscribed before the dialog is shown, so a close signal raised while the dialog
                // is open reaches this module.
                _ddsViewModel.PropertyChanged += OnDdModelPropertyChanged;

                _dialogService.ShowModalDialog<HwConfigAccessoryImportWindow>(null, _ddsViewModel,
                    DialogResizeModus.Resize);
            }
            else
            {
                // For any other module, the tracked view model is disposed if present, but it
                // stays in the field and stays subscribed.
                _ddsViewModel?.Dispose();
            }
        }

        #endregion Private Methods
    }
}

/*
 * Opens the MigrateMlfbsWizard modal dialog when the client state machine enters a
 * dialog-selection state for that app module. It tears the dialog down when the wizard signals
 * close or the app module is unselected. Initialize must run first, since it registers both
 * handlers. After showing the dialog, the selection handler hands the state machine back to the
 * module that was in the background. The current MasterViewModel is the state shared between
 * opening and disposal.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.IO.Excel;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.State;
using Cyravex.Talnedor.Product.MigrateMlfbsWizard.Views;
using Cyravex.Talnedor.Product.MigrateMlfbsWizard.ViewModels;
using Cyravex.Talnedor.Product.MigrateMlfbsWizard.Helper;
using Cyravex.Base.SelectionTool.States;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.Base.Windows.SelectionTool;

namespace Cyravex.Talnedor.Product.MigrateMlfbsWizard
{
    public class MigrateMlfbsWizardModule : IModule
    {
        private readonly ICommercialService _commercialService;
        private readonly IDialogService _dialogService;
        private readonly IExcelFile _excelFile;
        private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IMessenger _messenger;
        private readonly IDeviceMigrationService _migrationService;
        private readonly IProductApplicationService _productApplicationService;
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// Set from the selecting state before the dialog opens. ResetState sends it back to the
        /// state machine afterwards.
        /// </summary>
        private string _backGroundAppModule;
        private MasterViewModel _masterViewModel;

        public MigrateMlfbsWizardModule(IMessenger messenger,
                                        IDialogService dialogService,
                                        IProductService productService,
                                        ISolutionGraph solutionGraph,
                                        ILocaleAppComponent localeAppComponent,
                                        ITextAppComponent textAppComponent,
                                        IProductApplicationService productApplicationService,
                                        IExcelFile excelFile,
                                        IInfoWaitingPopUpService infoWaitingPopUpService,
                                        IDeviceMigrationService migrationService,
                                        ICommercialService commercialService,
                                        IStateMachineClientApplication stateMachineClientApplication)
        {
            _textAppComponent = textAppComponent;
            _messenger = messenger;
            _dialogService = dialogService;
            _productService = productService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _solutionGraph = solutionGraph;
            _localeAppComponent = localeAppComponent;
            _productApplicationService = productApplicationService;
            _excelFile = excelFile;
            _infoWaitingPopUpService = infoWaitingPopUpService;
            _migrationService = migrationService;
            _commercialService = commercialService;
        }

        /// <summary>
        /// Both the close signal and the unselect message reach this method, so the null check
        /// makes a second call a no-op. CloseSignal is detached first, so a signal raised during
        /// Reset no longer comes back here. Clearing the field makes the next selection build a
        /// fresh view model.
        /// </summary>
        private void DisposeWizardArea()
        {
            if (null == _masterViewModel)
            {
                return;
            }

            _masterViewModel.CloseSignal -= OnWizardDialogFinish;
            _masterViewModel.ToBeClosed = true;
            _masterViewModel.Reset();
            _masterViewModel = null;
        }

        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter, so only this module's unselection disposes the
            // wizard.
            if (message.AppModule != "MigrateMlfbsWizard")
            {
                return;
            }

            DisposeWizardArea();
        }

        private void OnModuleInProjectSelectedState(ModuleInDialogSelectedState state)
        {
            // Null states and states for other app modules are ignored.
            if (null == state || state.AppModule != "MigrateMlfbsWizard")
            {
                return;
            }

            _backGroundAppModule = state.BackgroundAppModule;
            try
            {
                MigrateMlfbsWizardModel model = new(_solutionGraph, _productService, _textAppComponent, _productApplicationService, _localeAppComponent,
                                                    _dialogService, _excelFile, _migrationService, _infoWaitingPopUpService, _commercialService);
                _masterViewModel = new MasterViewModel(model);
                // The view model is refreshed before the close handler is attached and the dialog
                // is shown.
                _masterViewModel.Refresh();
                _masterViewModel.CloseSignal += OnWizardDialogFinish;
                _dialogService.ShowModalDialog<MigrateMlfbsWizardDialog>(null, _masterViewModel, DialogResizeModus.Resize);
                // Runs only after ShowModalDialog returns without throwing.
                ResetState();
            }
            catch (Exception exception)
            {
                // A failure while building or showing the wizard is logged, then rethrown wrapped
                // with the original as inner exception. In that case ResetState is skipped.
                GLog.Error(this, new MigrateMlfbsWizardException("Fatal error occured during migration.", exception));

                throw new MigrateMlfbsWizardException("Fatal Error", exception);
            }
        }

        private void OnWizardDialogFinish()
        {
            DisposeWizardArea();
        }

        private void ResetState()
        {
            // Sends the stored background module name, which stays null if no selection has been
            // handled yet.
            _stateMachineClientApplication.Process(new ProjectModuleSelectedTechMessage(this, _backGroundAppModule));
        }

        #region IModule Members

        /// <summary>
        /// The predicates limit delivery to messages and states whose AppModule is
        /// MigrateMlfbsWizard.
        /// </summary>
        public void Initialize()
        {
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(
                OnAppModuleUnselectedTechMessage,
                message => message.AppModule == "MigrateMlfbsWizard");

            _stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(
                OnModuleInProjectSelectedState,
                state => state.AppModule == "MigrateMlfbsWizard");
        }

        #endregion
    }
}

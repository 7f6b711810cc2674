/*
 * Wires the sizer configurator into the application. The constructor only stores collaborators and
 * builds the shared model. Initialize then creates the single view model, registers it under the
 * module name and subscribes to three notifications. When the module is selected in a project or
 * in the portal, the view model is refreshed, which rereads installation data and recreates its
 * commands; when the module is unselected, the view model is reset. Every subscription filters on
 * the module name, and the handlers check the name again before acting.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.IO.Zip;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.SizerConfigurator.Models;
using Cyravex.Talnedor.Product.SizerConfigurator.ViewModels;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.SizerConfigurator
{
    public class SizerConfiguratorModule : IModule
    {
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        /// <summary>
        /// Null until Initialize runs; each handler returns early while it is null, so
        /// notifications that arrive before initialization are ignored.
        /// </summary>
        private SizerConfiguratorViewModel _mainViewModel;
        private readonly SizerConfiguratorModel _sizerConfiguratorModel;

        public SizerConfiguratorModule(
            INavigationManager navigationManager,
            IMessenger messenger,
            IStateMachineClientApplication stateMachineClientApplication,
            IAppSettings appSetting,
            IDialogService dialogService,
            IIndustryConfigurationService industryConfigurationService,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IZipService zipService,
            IStatisticsService statisticService)
        {
            _navigationManager = navigationManager;
            _messenger = messenger;
            _stateMachineClientApplication = stateMachineClientApplication;

            _sizerConfiguratorModel =
                new SizerConfiguratorModel(appSetting, dialogService, industryConfigurationService, stateMachineClientBusiness, zipService, statisticService);
        }

        /// <summary>
        /// Resets the view model only when the unselected module is this one; a null message is
        /// ignored.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            if (_mainViewModel == null || message == null)
            {
                return;
            }

            if (message.AppModule == SizerConfiguratorViewModel.ApplicationModuleName)
            {
                _mainViewModel.Reset();
            }
        }

        private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
        {
            if (_mainViewModel == null || null == state)
            {
                return;
            }
            RefreshViewModel(state.AppModule);
        }

        private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
        {
            if (_mainViewModel == null || null == state)
            {
                return;
            }
            RefreshViewModel(state.AppModule);
        }

        /// <summary>
        /// Shared by both selected-state handlers; any other module name, including null, leaves
        /// the view model untouched.
        /// </summary>
        private void RefreshViewModel(string appModuleName)
        {
            if (appModuleName != SizerConfiguratorViewModel.ApplicationModuleName)
            {
                return;
            }
            _mainViewModel.Refresh();
        }


        public void Initialize()
        {
            // One view model instance is created here and reused for every later refresh and
            // reset.
            _mainViewModel = new SizerConfiguratorViewModel(_sizerConfiguratorModel);
            _navigationManager.RegisterModule(SizerConfiguratorViewModel.ApplicationModuleName, _mainViewModel);
            // The predicate passed with each subscription limits delivery to states naming this
            // module, so the name checks inside the handlers are a second guard.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(
                OnModuleInProjectSelectedState,
                state => state.AppModule == SizerConfiguratorViewModel.ApplicationModuleName);
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(
                OnModuleInPortalSelectedState,
                state => state.AppModule == SizerConfiguratorViewModel.ApplicationModuleName);
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(
                OnAppModuleUnselectedTechMessage,
                message => message.AppModule == SizerConfiguratorViewModel.ApplicationModuleName);
        }
    }
}

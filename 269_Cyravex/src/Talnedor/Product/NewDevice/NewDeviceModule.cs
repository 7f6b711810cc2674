/*
 * Hooks the new-device view model into the application. Initialize builds one MasterViewModel,
 * registers it with the navigation manager under its module name, and subscribes three handlers
 * that act only on messages and states carrying that name. When the module is selected in a
 * dialog, the view model is given a target project and a preselected catalog item, refreshed,
 * shown in a modal popup and then reset; a popup closed by cancelling or navigating back also
 * sends the application back to the module that was in the background. Selection in the portal
 * only primes and refreshes the view model, and an unselect message resets it. Initialize must run
 * before any handler fires, because each handler uses the view model it creates.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.NewDevice.ViewModels;
using Cyravex.Talnedor.Product.NewDevice.Views;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.ComponentModel;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NewDevice
{
    public class NewDeviceModule : IModule
    {
        #region Private Fields

        private readonly IStateMachineClientApplication _applicationStateClient;
        private readonly IMessenger _messenger;
        private readonly INavigationManager _navigationManager;
        private readonly IPopupService _popupService;
        /// <summary>
        /// Not readonly because it is created in Initialize rather than in the constructor; every
        /// handler below dereferences it without a null check.
        /// </summary>
        private MasterViewModel _masterViewModel;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly IProductService _productService;
        private readonly IDialogService _dialogService;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IAppSettings _appSettings;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;
        private readonly IGroupService _groupService;
        private readonly ICatalogInfosService _catalogInfosService;
        private readonly IAccessoryTypeService _accessoryTypeService;
        private readonly IStatisticsService _statisticsService;
        private readonly IUserSelectionService _userSelectionService;
        private readonly IChangeTrackingService _changeTrackingService;
        private readonly IInfoWaitingPopUpService _waitingPopUpService;
        private readonly IDeviceFactoryService _deviceFactoryService;
        private readonly ILocaleAppComponent _localeAppComponent;

        #endregion Private Fields

        #region Public Constructors

        public NewDeviceModule(IStateMachineClientApplication applicationStateClient,
            IMessenger messenger,
            INavigationManager navigationManager,
            IPopupService popupService,
            IStateMachineClientBusiness stateMachineClientBusiness,
            IProductService productService,
            IDialogService dialogService,
            ITextAppComponent textAppComponent,
            ILocaleAppComponent localeAppComponent,
            IAppSettings appSettings,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService,
            Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph,
            IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService,
            IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService,
            IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
        {
            _applicationStateClient = applicationStateClient;
            _messenger = messenger;
            _navigationManager = navigationManager;
            _popupService = popupService;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _productService = productService;
            _dialogService = dialogService;
            _appSettings = appSettings;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
            _solutionGraph = solutionGraph;
            _groupService = groupService;
            _catalogInfosService = catalogInfosService;
            _accessoryTypeService = accessoryTypeService;
            _statisticsService = statisticsService;
            _userSelectionService = userSelectionService;
            _changeTrackingService = changeTrackingService;
            _waitingPopUpService = waitingPopUpService;
            _deviceFactoryService = deviceFactoryService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Clears the view model when this module is left. This is the only reset on the portal
        /// path, which does not reset by itself.
        /// </summary>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // Repeats the subscription filter, so calling this method directly for another
            // module's message does nothing.
            if (message.AppModule != MasterViewModel.ApplikationModuleName)
                return;

            _masterViewModel.Reset();
        }

        /// <summary>
        /// Popup results that count as abandoning the dialog. A null result is treated the same way
        /// in OnModuleInProjectSelectedState.
        /// </summary>
        private static readonly PopupCloseStates[] ResetStates =
        {
            PopupCloseStates.NavigatedBack, PopupCloseStates.Canceled
        };

        /// <summary>
        /// Portal selection shows no popup and does not reset afterwards, so the view model keeps
        /// its catalog presenter and subscriptions until an AppModuleUnselectedTechMessage arrives.
        /// </summary>
        private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
        {
            if (null == state || state.AppModule != MasterViewModel.ApplikationModuleName) return;

            // A null AdditionalInformation leaves PreCatalogItem null, and Refresh then opens the
            // catalog without a preselected item.
            _masterViewModel.PreCatalogItem = state.AdditionalInformation?.ToString();
            _masterViewModel.Refresh();
        }

        /// <summary>
        /// Subscribed to ModuleInDialogSelectedState. It primes the view model, shows it modally,
        /// and always resets it when the popup returns or throws.
        /// </summary>
        private void OnModuleInProjectSelectedState(ModuleInDialogSelectedState state)
        {
            if (null == state || state.AppModule != MasterViewModel.ApplikationModuleName) return;

            // The 'as' cast yields null for anything that is not a Project, and Refresh then falls
            // back to the selected project or the default one.
            _masterViewModel.PreferTarget = state.Identifiable as Project;
            _masterViewModel.PreCatalogItem = state.AdditionalInformation?.ToString();
            // Refresh must run before the popup opens, because it creates the catalog presenter
            // the popup displays.
            _masterViewModel.Refresh();

            try
            {
                // Without a popup service nothing is shown and no revert happens, but the finally
                // block still resets the view model.
                if (_popupService != null)
                {
                    var popupViewModel = new PopupWrapperViewModel(_masterViewModel);

                    // The result is read only after ShowModal returns, so the revert and reset
                    // below happen after the popup has closed.
                    var result = _popupService.ShowModal<NewDevicePopup>(popupViewModel);

                    // Example: a popup closed with Canceled or NavigatedBack, or one returning no
                    // result, reverts; any other close state keeps the application where it is.
                    if (result == null || ResetStates.Contains(result.ResultState))
                    {
                        RevertToOldState(state);
                    }
                }
            }
            finally
            {
                // Runs even if the popup throws, so the presenter is disposed and the view model's
                // state subscriptions are removed on every dialog path.
                _masterViewModel.Reset();
            }
        }

        private void RevertToOldState(ModuleInDialogSelectedState state)
        {
            // Points the application back at the module recorded as running behind the dialog.
            var applicationModuleSelectedTechMessage = new ProjectModuleSelectedTechMessage(this, state.BackgroundAppModule);
            _applicationStateClient.Process(applicationModuleSelectedTechMessage);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Must be called once before any state or message reaches this module; the handlers assume
        /// _masterViewModel exists.
        /// </summary>
        public void Initialize()
        {
            // The same business state client is passed twice, once as the business client and once
            // as the client the catalog presenter receives.
            _masterViewModel = new MasterViewModel(_applicationStateClient, _stateMachineClientBusiness, _productService, _dialogService, _popupService, _textAppComponent,
                _localeAppComponent, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness,
                _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
            _navigationManager.RegisterModule(MasterViewModel.ApplikationModuleName, _masterViewModel);

            // Each subscription filters on the module name, and each handler checks it again.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => message.AppModule == MasterViewModel.ApplikationModuleName);
            _applicationStateClient.Subscribe<ModuleInDialogSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == MasterViewModel.ApplikationModuleName);
            _applicationStateClient.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState, state => state.AppModule == MasterViewModel.ApplikationModuleName);
        }
        #endregion Public Methods
    }
}

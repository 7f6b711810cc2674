using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.DeviceTag.ViewModel;
using Cyravex.State;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Product.DeviceTag
{
    using Cyravex.Business.SelectionTool.Services;

    using Microsoft.Practices.Prism.Modularity;

    /// <summary>  
    /// Initialisiert das DeviceTag Modul   
    /// </summary>  
    public class EquipmentIdentifierModule : IModule
    {
        /// <summary>
        /// This name is used both to register with the navigation manager and to filter states and
        /// messages for this module.
        /// </summary>
        public const string ApplicationModuleName = "EquipmentIdentifier";

        /// <summary>
        /// The change tracking service.
        /// </summary>
        private readonly IChangeTrackingService _changeTrackingService;

        /// <summary>
        /// The equipment identifier service.
        /// </summary>
        private readonly IEquipmentIdentifierService _equipmentIdentifierService;

        /// <summary>
        /// The navigation manager.
        /// </summary>
        private readonly INavigationManager _navigationManager;

        /// <summary>
        /// Messenger
        /// </summary>
        private readonly IMessenger _messenger;

        /// <summary>
        /// State machine for an application (even online shop)
        /// </summary>
        private readonly IStateMachineClientApplication _stateMachineClientApplication;

        /// <summary>
        /// Part of the text context resolution logic / resources.
        /// </summary>
        private readonly ITextAppComponent _textAppComponent;

        /// <summary>
        /// Reference on masterViewModel - needed for other methods than Initialize()
        /// </summary>
        private MasterViewModel _masterViewModel;

        /// <summary>
        /// Eigener Konstruktor wegen TALNEDOR Innovation 10.04.2013
        /// </summary>
        /// <param name="navigationManager"></param>  
        /// <param name="equipmentIdentifierService"></param>
        /// <param name="stateMachineClientApplication"></param>
        /// <param name="changeTrackingService"></param>
        /// <param name="messenger"></param>
        /// <param name="userSelectionService">Needed to trigger the registration of the device tag change listener.</param>
        /// <param name="textAppComponent">Needed for language dependent warning.</param>
        public EquipmentIdentifierModule(
            INavigationManager navigationManager,
            IEquipmentIdentifierService equipmentIdentifierService,
            IStateMachineClientApplication stateMachineClientApplication,
            IChangeTrackingService changeTrackingService,
            IMessenger messenger,
            IUserSelectionService userSelectionService,
            ITextAppComponent textAppComponent)
        {
            // The userSelectionService parameter is accepted but not stored; the constructor only
            // needs it to be resolved.
            _navigationManager = navigationManager;
            _equipmentIdentifierService = equipmentIdentifierService;
            _stateMachineClientApplication = stateMachineClientApplication;
            _changeTrackingService = changeTrackingService;
            _messenger = messenger;
            _textAppComponent = textAppComponent;
        }

        /// <summary>
        /// Diese Methode registriert sich am NavigationManager als Konsument für die View Regions die der Konfigurator
        /// belegt.
        /// </summary>
        public void Initialize()
        {
            // The master view model is created here, not in the constructor, so every handler
            // below depends on Initialize having run first.
            _masterViewModel = new MasterViewModel(ApplicationModuleName, _equipmentIdentifierService, _changeTrackingService, _textAppComponent);
            _navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
            // Selecting the module in a project and selecting it in the portal are handled the
            // same way, by refreshing the data.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectOrPortalSelectedState,
                state => IsThisModule(state.AppModule));
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInProjectOrPortalSelectedState,
                state => IsThisModule(state.AppModule));
            // Only unselect messages for this module are delivered, so the view model is reset
            // just when this module is left.
            _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnAppModuleUnselectedTechMessage, message => IsThisModule(message.AppModule));
        }

        /// <summary>
        /// Checks if the app module name is equal to the DeviceTag module name.
        /// </summary>
        /// <param name="appModule">The name of the considered module.</param>
        /// <returns>True if appModule is the name of the DeviceTag module, false otherwise.</returns>
        private static bool IsThisModule(string appModule)
        {
            return appModule == ApplicationModuleName;
        }

        /// <summary>
        /// Fired if the device tag module is unselected.
        /// Resets the view model to reclaim memory.
        /// </summary>
        /// <param name="message">The message containing the unregistered module.</param>
        private void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
        {
            // The subscription filter already checks the module name; this repeats the check for
            // any direct call.
            if (!IsThisModule(message.AppModule))
            {
                return;
            }

            // Reset frees the unit and location data until the module is selected again.
            _masterViewModel.Reset();
        }

        /// <summary>
        /// Called if a module is selected, which can contain a device tag to configure.
        /// Refreshes the view model data if the module is the device tag module.
        /// </summary>
        /// <param name="state">The state containing the selected module.</param>
        private void OnModuleInProjectOrPortalSelectedState(ApplicationModuleSelectedState state)
        {
            // Same check as in the subscription filter; only this module's selection triggers a
            // refresh.
            if (!IsThisModule(state.AppModule))
            {
                return;
            }

            _masterViewModel.Refresh();
        }
    }
}

/*
 * Registers the cloud transfer module with Prism. The constructor only stores services, and
 * Initialize builds the TstCloudTransferViewModel, registers it for navigation under
 * TstCloudTransferViewModel.ApplicationModuleName and subscribes to the project and portal module
 * selection states. Both state handlers filter on that same name, skip work when the view model or
 * the state is null, and end in RefreshViewModel, which checks the name once more before
 * refreshing the view model so its bound properties are read again.
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Text;
using Cyravex.Talnedor.Product.TstCloudTransfer.ViewModels;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Modularity;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.TstCloudTransfer
{
    public class TstCloudTransferModule : IModule
    {
        #region Fields
        private readonly INavigationManager _navigationManager;
        private readonly IStateMachineClientApplication _stateMachineClientApplication;
        private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
        private readonly ITextProvider<string> _textProvider;
        private readonly IProductService _productService;
        /// <summary>
        /// Null until Initialize runs; both handlers test for that before refreshing.
        /// </summary>
        private TstCloudTransferViewModel _transferViewModel;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TstCloudTransferModule" /> class.
        /// </summary>
        public TstCloudTransferModule(INavigationManager navigationManager,
            IStateMachineClientApplication stateMachineClientApplication,
            IStateMachineClientBusiness stateMachineClientBusiness,
            ITextProvider<string> textProvider,
            IProductService productService)
        {
            _navigationManager = navigationManager;
            _stateMachineClientApplication = stateMachineClientApplication;
            _stateMachineClientBusiness = stateMachineClientBusiness;
            _textProvider = textProvider;
            _productService = productService;
        }
        #endregion Constructor

        #region IModule Members

        /// <inheritdoc />
        /// <remarks>Contains all necessary Prism initialization code of this module.</remarks>
        public void Initialize()
        {

            // Created here rather than in the constructor, so the view model exists only after
            // Prism calls Initialize.
            _transferViewModel = new TstCloudTransferViewModel(_stateMachineClientBusiness, _textProvider, _productService);
            _navigationManager.RegisterModule(TstCloudTransferViewModel.ApplicationModuleName, _transferViewModel);
            // The filter lambdas pass only states whose AppModule equals ApplicationModuleName;
            // the handlers and RefreshViewModel check the same condition again.
            _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnModuleInProjectSelectedState, state => state.AppModule == TstCloudTransferViewModel.ApplicationModuleName);
            _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnModuleInPortalSelectedState, state => state.AppModule == TstCloudTransferViewModel.ApplicationModuleName);
         
        }

        private void OnModuleInPortalSelectedState(ModuleInPortalSelectedState state)
        {
            if (_transferViewModel == null || state == null)
            {
                return;
            }
            RefreshViewModel(state.AppModule);
        }

        private void OnModuleInProjectSelectedState(ModuleInProjectSelectedState state)
        {
            if (_transferViewModel == null || state == null)
            {
                return;
            }
            RefreshViewModel(state.AppModule);
        }

        private void RefreshViewModel(string appModuleName)
        {
            // Any other module name returns without refreshing; for example, a state for
            // "TelecontrolConfigurator" is ignored here.
            if (appModuleName != TstCloudTransferViewModel.ApplicationModuleName)
            {
                return;
            }
            _transferViewModel.Refresh();
        }
    }
    #endregion IModule Members
}

/*
 * Hosts one nested application module view model and decides which one to show for the current
 * selection. Refresh finds the selected device through the business state machine and the lazily
 * created solution graph, then asks the product application service which module that device uses.
 * InvestigateApplicationModule compares that id with the module now shown. A different id makes
 * UpdateApplicationModule fetch the view model from the navigation manager, refresh it, reset the
 * old one and swap it in. The same id only refreshes the current one, and a missing id falls back
 * to "EmptyAppModule".
 */
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.SelectionTool;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.Factories;
using Cyravex.Logging;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.SelectionTool.Program.Modules.ContainerModule.ViewModels
{
    public class ContainerModuleViewModel : ModuleViewModelBase
    {
        #region Fields

        /// <summary>
        /// Backing field for ApplicationModule; Reset clears it directly, so that path raises no
        /// property change notification.
        /// </summary>
        private ModuleViewModelBase _applicationModule;
        private readonly IFactory<ISolutionGraph> _solutionGraphFactory;
        private ISolutionGraph _solutionGraph;

        #endregion Fields

        #region Constructors

        public ContainerModuleViewModel(INavigationManager navigationManager, IProductApplicationService productApplicationService,
            IProductService productService, IFactory<ISolutionGraph> solutionGraphFactory,
            IStateMachineClientBusiness stateMachineClientBusiness)
            : base(ApplikationModuleName, null, null)
        {
            NavigationManager = navigationManager;
            ProductApplicationService = productApplicationService;
            ProductService = productService;
            _solutionGraphFactory = solutionGraphFactory;
            StateMachineClientBusiness = stateMachineClientBusiness;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Hides the base member of the same name; the constructor passes this value to the base
        /// class as the module name.
        /// </summary>
        public new const string ApplikationModuleName = "ContainerModule";

        public ModuleViewModelBase ApplicationModule
        {
            get { return _applicationModule; }
            set
            {
                _applicationModule = value;
                RaisePropertyChanged();
            }
        }

        public INavigationManager NavigationManager { get; }

        public IProductApplicationService ProductApplicationService { get; }

        public IProductService ProductService { get; }

        /// <summary>
        /// Created by the factory on first access and cached, so every later read returns the same
        /// graph.
        /// </summary>
        public ISolutionGraph SolutionGraph => _solutionGraph ?? (_solutionGraph = _solutionGraphFactory.Create());

        public IStateMachineClientBusiness StateMachineClientBusiness { get; }

        #endregion Properties

        #region Methods

        #region Private

        /// <summary>
        /// A DevicesSelectedState yields its device directly; any other selection state falls back
        /// to the parent Device of the first selected object in the solution graph, and a
        /// non-selection state yields null.
        /// </summary>
        private Device GetCurrentDevice()
        {
            var selectionState = StateMachineClientBusiness.GetCurrentState() as SelectionState;
            if (null == selectionState)
            {
                return null;
            }

            var devicesSelectedState = selectionState as DevicesSelectedState;
            if (devicesSelectedState != null)
            {
                return devicesSelectedState.Device;
            }

            // Without selected objects there is no parent device, so null is returned.
            var identifiable = selectionState.SelectedObjects.FirstOrDefault();
            return SolutionGraph.GetParent<Device>(identifiable);
        }

        /// <summary>
        /// Example: while showing "A", an id of "B" switches to B, an id of "A" only refreshes A,
        /// and a null or empty id switches to "EmptyAppModule". With nothing shown, or a shown
        /// module whose ModuleNameId is empty, "B" is loaded directly.
        /// </summary>
        private void InvestigateApplicationModule(string appModuleId)
        {
            var uiModuleId = string.Empty;
            if (ApplicationModule != null)
            {
                uiModuleId = ApplicationModule.ModuleNameId;
            }

            if (string.IsNullOrEmpty(uiModuleId))
            {
                // "EmptyAppModule" is the name DefaultModule registers its placeholder view model
                // under.
                UpdateApplicationModule(string.IsNullOrEmpty(appModuleId) ? "EmptyAppModule" : appModuleId);
                return;
            }
            // The empty check comes before the equality check, so the placeholder is loaded again
            // even when it is already shown.
            if (string.IsNullOrEmpty(appModuleId) && !string.IsNullOrEmpty(uiModuleId))
            {
                UpdateApplicationModule("EmptyAppModule");
                return;
            }
            if (appModuleId != null && appModuleId != uiModuleId)
            {
                UpdateApplicationModule(appModuleId);
                return;
            }
            if (appModuleId != null && appModuleId == uiModuleId)
            {
                ApplicationModule?.Refresh();
            }
        }

        #endregion Private

        #region Public

        public override void Refresh()
        {
            var device = GetCurrentDevice();
            if (null != device)
            {
                var appModuleId = ProductApplicationService.GetModule(@"Configurator", device, SolutionGraph);
                InvestigateApplicationModule(appModuleId);
            }
            else
            {
                InvestigateApplicationModule(null);
            }
        }

        public override void Reset()
        {
            _applicationModule?.Reset();
            _applicationModule = null;
        }

        #endregion Public

        /// <summary>
        /// The new view model is refreshed before the old one is reset. If the lookup returns null
        /// or an object that is not a ModuleViewModelBase, a warning is logged and
        /// ApplicationModule ends up null after the old module is reset.
        /// </summary>
        private void UpdateApplicationModule(string appModuleId)
        {
            var viewModelForModule = NavigationManager.GetViewModelForModule(appModuleId);
            if (viewModelForModule == null)
            {
                GLog.Warning(this, new ArgumentNullException(nameof(appModuleId)));
            }

            var viewModel = viewModelForModule as ModuleViewModelBase;
            if (viewModel == null)
            {
                GLog.Warning(this, new ContainerModuleException("viewModel is not from type ModuleViewModelBase"));
            }
            else
            {
                viewModel.Refresh();
            }
            ApplicationModule?.Reset();

            ApplicationModule = viewModel;
        }

        #endregion Methods
    }
}

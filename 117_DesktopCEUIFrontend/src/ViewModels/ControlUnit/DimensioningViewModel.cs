/*
 * Hosts the control unit dimensioning screen: it pairs an assignment tree and a sidebar with one
 * swappable properties pane and a motion-control picker. Choosing a tree node routes to a line
 * module, axis or control unit configuration pane, built on demand through SetupModel, which
 * deinitializes the previous pane before creating the next. The picker list is rebuilt from the
 * properties controller at construction and on each DataChange. Picking an entry writes the choice
 * back through AssignCpu, and a flag keeps rebuilds from echoing back. Start-configuration state
 * changes from the controller block or release user input through the popup service, and
 * Deinitialize removes each subscription made in Initialize.
 */
using Desktop.CE.UI.Backend;
using Desktop.CE.UI.Backend.ControlElectronicsControllers;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.CE.UI.Frontend.Enums;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit
{
    public sealed class DimensioningViewModel : NavigatableViewModelBase
    {
        #region Fields

        private const SizerModule SizerModuleType = SizerModule.ControlUnitDimensioning;
        private IViewModel _propertiesView;

        private int _numberOfAssignedAxes;
        /// <summary>
        /// Set only while UpdateMotionControlList runs, so that restoring the selection from the
        /// controller's own value does not call AssignCpu back on the controller.
        /// </summary>
        private bool updating;

        private readonly IProject _project;
        private readonly IChangeObserver _changeObserver;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IControlUnitAdapter _controlUnitAdapter;
        private readonly ISizerGlobalization _globalization;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
        private readonly ISizerNavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly IDCLinkForCuDataFactory _dCLinkForCuDataFactory;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IAxisDataForCuFactory _axisDataForCuFactory;
        private readonly IRepairControlUnitConfigControllerFactory _repairControlUnitConfigControllerFactory;
        private readonly IControlUnitConfigInput4AxisAssignmentFactory _configInput4AxisAssignmentFactory;
        private readonly ISizerPluginPopUpService _sizerPluginPopUpService;

        /// <summary>
        /// Factory for the control unit configuration pane; it is invoked anew each time a
        /// non-assignment node is selected.
        /// </summary>
        private readonly Func<ControlUnitConfigurationViewModel> _controlUnitConfigurationViewModelCreator;

        private readonly ICePropertiesController _propertiesController;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The pane currently shown beside the tree; SetupModel replaces it as a whole and pairs
        /// each new pane's Initialize with the old pane's Deinitialize.
        /// </summary>
        public IViewModel PropertiesViewModel
        {
            get => _propertiesView;
            private set => SetProperty(ref _propertiesView, value);
        }

        public AssignmentViewModel AssignmentViewModel { get; }

        public CuSidebarViewModel SidebarViewModel { get; private set; }

        public string DeviceID { get; }

        /// <summary>
        /// Only mirrors the count pushed by AssignmentViewModel.AssignedAxisCountChanged; nothing
        /// in this class computes it.
        /// </summary>
        public int NumberOfAssignedAxes
        {
            get => _numberOfAssignedAxes;
            set => SetProperty(ref _numberOfAssignedAxes, value);
        }

        private ObservableCollection<Desktop.Axis.UI.Backend.PortfolioModels.MotionControlModel> _motionControls;
        /// <summary>
        /// Replaced by a fresh collection on every rebuild rather than edited in place, so bindings
        /// see one property change per refresh.
        /// </summary>
        public ObservableCollection<Desktop.Axis.UI.Backend.PortfolioModels.MotionControlModel> MotionControls
        {
            get => _motionControls;
            set => SetProperty(ref _motionControls, value);
        }

        private int _selectedMotionControlIndex;
        public int SelectedMotionControlIndex
        {
            get => _selectedMotionControlIndex;
            set 
            {
                // SetProperty stores the value first, so the lookup below reads the new index from
                // the field.
                SetProperty(ref _selectedMotionControlIndex, value);
                // A value of -1 or lower means no selection and is ignored. Example: with entries
                // of ids "7" and "9", choosing index 1 reads id "9".
                if (value > -1)
                {
                    var currentlySelectedMotionControlId = _motionControls[_selectedMotionControlIndex].Id;
                    // The call is skipped when the controller already has this id assigned, or
                    // when the change comes from UpdateMotionControlList.
                    if (_propertiesController.AssignedCPUId != currentlySelectedMotionControlId && !updating)
                    {
                        _propertiesController.AssignCpu(currentlySelectedMotionControlId);
                    }
                }
            }
        }
        #endregion Properties

        #region Construction

        /// <summary>
        /// DimensioningViewModel constructor
        /// </summary>
        /// <param name="controller">Controller with business logic for the control unit assignment properties view.</param>
        public DimensioningViewModel(ICePropertiesController controller, AssignmentViewModel assignmentViewModel, CuSidebarViewModel sidebarViewModel, Func<ControlUnitConfigurationViewModel> controlUnitConfigurationViewModelCreator, IProject project, IChangeObserver changeObserver, ISizerPluginPopUpService popupService, IControlUnitAdapter controlUnitAdapter, ISizerGlobalization globalization,
            IFunctionModuleContainerFactory functionModuleContainerFactory, IDCLinkForCuDataFactory dCLinkForCuDataFactory, ILineModuleDataFactory lineModuleDataFactory, ISizerNavigator sizerNavigator, ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, IAxisDataForCuFactory axisDataForCuFactory, IRepairControlUnitConfigControllerFactory repairControlUnitConfigControllerFactory, IControlUnitConfigInput4AxisAssignmentFactory configInput4AxisAssignmentFactory, ISizerPluginPopUpService sizerPluginPopUpService) : base(controlUnitAdapter, sizerNavigator, SizerModuleType)
        {
            SidebarViewModel = sidebarViewModel;
            _controlUnitConfigurationViewModelCreator = controlUnitConfigurationViewModelCreator;
            // DeviceID is read once from the adapter and is not refreshed afterwards.
            DeviceID = controlUnitAdapter.Id;
            _project = project;
            _changeObserver = changeObserver;
            _popupService = popupService;
            _controlUnitAdapter = controlUnitAdapter;
            _globalization = globalization;
            _functionModuleContainerFactory = functionModuleContainerFactory;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _lineModuleDataFactory = lineModuleDataFactory;
            _dCLinkForCuDataFactory = dCLinkForCuDataFactory;
            _axisDataForCuFactory = axisDataForCuFactory;
            _repairControlUnitConfigControllerFactory = repairControlUnitConfigControllerFactory;
            _configInput4AxisAssignmentFactory = configInput4AxisAssignmentFactory;
            _sizerPluginPopUpService = sizerPluginPopUpService;

            // The controller must be assigned before UpdateMotionControlList runs below, because
            // the rebuild reads its AssignedCPUId and MotionControllers.
            _propertiesController = controller;
            AssignmentViewModel = assignmentViewModel;

            // Fills the picker at construction, before Initialize, so the list exists before any
            // DataChange subscription.
            UpdateMotionControlList();
        }

        #endregion Construction

        #region Initialization

        public override void Initialize()
        {
            // Assignment events are hooked before AssignmentViewModel.Initialize, so an axis count
            // or selection raised while it initializes still reaches the handlers.
            AssignmentViewModel.AssignedAxisCountChanged += OnAssignedAxisCountChanged;
            AssignmentViewModel.SelectedNodeChanged += OnSelectedNodeChanged;

            SidebarViewModel.Initialize();
            AssignmentViewModel.Initialize();

            // The controller is initialized before DataChange is hooked, so changes made during
            // its own initialization do not trigger a rebuild; the list built in the constructor
            // covers the starting state.
            _propertiesController.Initialize();
            _propertiesController.DataChange += OnDataChanged;
            _propertiesController.StartConfigStateChanged += OnStartConfigStateChanged;
        }

        #endregion Initialization

        #region Deinitialization

        /// <inheritdoc/>
        public override void Deinitialize()
        {
            // Null checks tolerate members that were never set. Each subscription made in
            // Initialize is removed here.
            if (AssignmentViewModel != null)
            {
                AssignmentViewModel.Deinitialize();

                AssignmentViewModel.AssignedAxisCountChanged -= OnAssignedAxisCountChanged;
                AssignmentViewModel.SelectedNodeChanged -= OnSelectedNodeChanged;
            }

            SidebarViewModel?.Deinitialize();
            // The current properties pane is deinitialized here too, because SetupModel only does
            // that when it replaces a pane.
            PropertiesViewModel?.Deinitialize();

            if (_propertiesController != null)
            {
                _propertiesController.Deinitialize();

                _propertiesController.DataChange -= OnDataChanged;
                _propertiesController.StartConfigStateChanged -= OnStartConfigStateChanged;
            }
        }

        #endregion Deinitialization

        #region Command Handling

        public void OnDataChanged(object sender, EventArgs e)
        {            
            this.UpdateMotionControlList();
        }

        private void OnStartConfigStateChanged(object sender, EventArgs e)
        {
            // Only events from a concrete CePropertiesController are handled, because
            // StartConfigState is read from that type; any other sender is ignored.
            if (!(sender is CePropertiesController pc))
            {
                return;
            }

            // Any state value not listed falls through and leaves input blocking unchanged.
            switch (pc.StartConfigState)
            {
                // A running start blocks input; only failure and success release it.
                case SearchServiceState.ServiceIsRunning:
                    _popupService.BlockUserInput();
                    break;
                case SearchServiceState.ServiceFailed:
                    // On failure the error box is shown before input is released. Message and
                    // title are resource ids rather than literal text.
                    _popupService.ShowMessageBox(new SizerMessageBoxDefinition
                    {
                        FooterButtons = SizerMessageBoxFooterButtons.Ok,
                        Icon = SizerMessageBoxIcons.Error,
                        Message = "ID_ConfigurationErrorCpuStartMassage",
                        Title = "ID_ConfigurationErrorMessageBoxTitle"
                    });
                    _popupService.ReleaseUserInput();
                    break;
                case SearchServiceState.ServiceSucceeded:
                    _popupService.ReleaseUserInput();
                    break;
            }
        }

        private void UpdateMotionControlList()
        {
            // Example: controllers with ids "7" and "9" and an AssignedCPUId of "9" give a
            // two-entry list and index 1. Because updating is true, the setter skips AssignCpu. If
            // the assigned id is absent from the list, the previous index is left as it was.
            updating = true;
            var selectedCpuId = _propertiesController.AssignedCPUId;
            // Only Id and Name are copied into new MotionControlModel objects, and the list is
            // built once so that Find and IndexOf work on the same instances.
            var newMotionControlList = _propertiesController.MotionControllers.Select(x => new Desktop.Axis.UI.Backend.PortfolioModels.MotionControlModel { Id = x.MotionControlID, Name = x.Name}).ToList();

            MotionControls = new ObservableCollection<Desktop.Axis.UI.Backend.PortfolioModels.MotionControlModel>(newMotionControlList);

            var selectedCpuInList = newMotionControlList.Find(x => x.Id == selectedCpuId);
            if (selectedCpuInList != null)
            {
                SelectedMotionControlIndex = newMotionControlList.ToList().IndexOf(selectedCpuInList);
            }

            // Cleared at the end so that later selections by the user write through to the
            // controller again.
            updating = false;
        }

        private void OnAssignedAxisCountChanged(object sender, int axisCount)
        {
            NumberOfAssignedAxes = axisCount;
        }

        private void OnSelectedNodeChanged(object sender, Common.UI.DataTypes.TreeNodes.NodeViewModel selectedNode)
        {
            // The sidebar's frequency limitations see every selection, including selections that
            // keep the same type of properties pane.
            SidebarViewModel.FrequencyLimitationsViewModel.HandleSelectedNodeChange(selectedNode);

            // A null or non-assignment node takes the else branch and shows the control unit
            // configuration. Among assignment nodes, only LineModule gets its own pane, and every
            // other node type is shown as an axis.
            if (selectedNode is AssignmentNodeViewModel assignmentNodeViewModel)
            {
                if (assignmentNodeViewModel.NodeType == AssignmentNodeType.LineModule)
                {
                    ShowLineModuleProperties(assignmentNodeViewModel.Id);
                }
                else
                {
                    ShowAxisProperties(assignmentNodeViewModel.Id);
                }
            }
            else
            {
                ShowControlUnitConfiguration();
            }
        }

        private void ShowControlUnitConfiguration()
        {
            SetupModel(_controlUnitConfigurationViewModelCreator);
        }

        private void ShowLineModuleProperties(string lineModuleId)
        {
            // A new controller is built for each selection and captured by the factory lambda, so
            // each pane gets its own controller for the given line module id.
            var lineModulePropertiesViewModelController = new LineModulePropertiesController(_project, _changeObserver, _controlUnitAdapter, _dCLinkForCuDataFactory, _lineModuleDataFactory, lineModuleId);
            SetupModel(() => new LineModulePropertiesViewModel(lineModulePropertiesViewModelController));
        }

        private void ShowAxisProperties(string axisId)
        {
            // When the returned data has no FunctionModuleProvider, null is passed as the list of
            // non-supported function modules.
            var data = _axisDataForCuFactory.GetAxisDataForControlUnit(axisId);
            var propertiesData = new AxisPropertiesController(_changeObserver, _controlUnitAdapter, _project, axisId, data.FunctionModuleProvider?.GetNonSupportedFunctionModules(), _repairControlUnitConfigControllerFactory, _configInput4AxisAssignmentFactory, _sizerPluginPopUpService, _functionModuleContainerFactory);

            SetupModel(() => new AxisPropertiesViewModel(propertiesData, _functionModuleContainerFactory, axisId, _globalization, _navigationService, _moduleNameResolver));
        }

        /// <summary>
        /// forceCreate defaults to true and no caller here passes it, so each selection tears down
        /// and recreates the pane. With false, the pane is rebuilt only when none exists or when
        /// its runtime type differs from T exactly.
        /// </summary>
        private void SetupModel<T>(Func<T> func, bool forceCreate = true) where T : IViewModel
        {
            if (forceCreate)
            {
                // The old pane is deinitialized before the property is replaced, so its
                // subscriptions end before the new pane starts. Initialize runs after assignment,
                // so bindings see the new pane before it initializes.
                PropertiesViewModel?.Deinitialize();
                PropertiesViewModel = func();
                PropertiesViewModel.Initialize();
            }
            else if (PropertiesViewModel is null || PropertiesViewModel.GetType() != typeof(T))
            {
                PropertiesViewModel?.Deinitialize();
                PropertiesViewModel = func();
                PropertiesViewModel.Initialize();
            }
        }

        #endregion Command Handling
    }
}

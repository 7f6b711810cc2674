/*
 * Keeps the assignment view of one control unit in sync with an assignment strategy and applies
 * assign, reassign, unassign and type-change requests to the project. The strategy's ResultChanged
 * event drives OnAssignmentChanged. That handler sorts the strategy's AssignmentInfos into four
 * lists, then refreshes the reassignment flag, the control unit names and the list of control unit
 * types it can switch to, raising an event for each. Assign, ReassignItems and UnAssign each build
 * a config input from the item ids that resolve to an axis, then pass through a repair config
 * controller. For a CU3x0 this may open an update-article popup; otherwise they call the project
 * or adapter directly. Initialize must run before events flow, and Deinitialize detaches the same
 * handlers.
 */
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.CE.UI.Backend.Interfaces;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Assignment;
using Shared.Common.ApplicationServices.Commons;
using Shared.CE.ApplicationServices.SS_Assignment;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.CE.Infrastructure.Factories;
using Shared.Converter.DomainModel.FrequencyConverter;
using Desktop.CE.PlugIn.Types;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel;
using Shared.CE.ApplicationServices.SS_GetReassignmentTargets;
using System;
using System.Collections.Immutable;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.CE.DomainModel.Performances;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Project.Infrastructure.Adapter;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public sealed class AssignmentController : IAssignmentController
    {
        /// <summary>
        /// Written into SamplingTime of every LineModulePropertyContainer built by
        /// CreateDefaultPropertyContainer; the value is used as it stands, with no conversion.
        /// </summary>
        private const int DefaultLMSamplingTime = 250;

        #region EventHandling

        /// <summary>
        /// Raised last in OnAssignmentChanged, after the lists, name, reassignment flag and
        /// changeable types have all been refreshed, so listeners read a consistent state.
        /// </summary>
        public event EventHandler AssignmentChanged;
        /// <summary>
        /// Raised on every UpdateControlUnitName call, even when neither name changed.
        /// </summary>
        public event EventHandler ControlUnitNameChanged;
        /// <summary>
        /// Raised on every refresh, including when the new list is empty.
        /// </summary>
        public event EventHandler ChangeableControlUnitTypesChanged;
        /// <summary>
        /// Carries the new busy value and is raised on every set of IsServiceBusy, even when the
        /// value is unchanged.
        /// </summary>
        public event EventHandler<bool> ServiceBusyChanged;

        #endregion

        #region Members

        private readonly IProject _project;
        private readonly IControlUnitAdapter _controlUnitAdapter;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
        private readonly IAxisDataForCuFactory _axisDataForCuFactory;
        private readonly IDCLinkForCuDataFactory _dcLinkDataForCuFactory;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IControlUnitConfigInput4AxisAssignmentFactory _configInput4AxisAssignmentFactory;
        /// <summary>
        /// Shared with the state machine, which receives it in the constructor; it supplies
        /// Result.AssignmentInfos and raises ResultChanged and ServiceStateChanged.
        /// </summary>
        private readonly IAssignmentControllerStrategy _controllerStrategy;
        /// <summary>
        /// Its assigned CPU id selects the motion controller, the CNC software and the CPU data
        /// used for type quotas throughout this class.
        /// </summary>
        private readonly IControlElectronicsGroup _controlElectronicsGroup;
        /// <summary>
        /// Used to count the control units under the same parent and to look up CNC software during
        /// reassignment.
        /// </summary>
        private readonly IControlElectronicsAdapter _controlElectronics;
        private readonly ISizerGlobalization _globalization;
        private readonly IRepairControlUnitConfigControllerFactory _repairConfigControllerFactory;
        private readonly ISizerPluginPopUpService _pluginPopupService;
        private readonly IConverterForControlUnitFactory _converterForControlUnitFactory;
        private readonly IDBAdapterForControlElectronics _controlElectronicsDbAdapter;
        private readonly IFeatureToggleState _featureToggleState;
        private readonly ICuReassignmentDataFactory _cuReassignmentDataFactory;
        /// <summary>
        /// Created here rather than injected; it supplies the default performance of new axis
        /// property containers.
        /// </summary>
        private readonly AxisPerformanceProvider _axisPerformanceProvider;
        /// <summary>
        /// Injected as utilizationService and only queried synchronously in GetReassignmentTargets.
        /// </summary>
        private readonly IServiceBase<GetReassignmentTargetsInput, GetReassignmentTargetsResult> _getReassignmentTargetsService;

        /// <summary>
        /// Gets the state machine of this controller.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<AssignmentInput, AssignmentResult>, AssignmentInput, AssignmentResult> _stateMachine;

        /// <summary>
        /// Written only through the IsServiceBusy setter, so every change also raises
        /// ServiceBusyChanged.
        /// </summary>
        private bool _isServiceBusy;

        #endregion

        #region Properties

        /// <summary>
        /// The four lists are created once in the constructor and are cleared and refilled in place
        /// by UpdateAssignmentLists. References held by callers stay valid, but their contents
        /// change on each assignment change.
        /// </summary>
        public IList<ControlUnitAssignmentInfo> AssignedDriveObjects { get; }
        public IList<ControlUnitAssignmentInfo> AssignableDriveObjects { get; }
        public IList<ControlUnitAssignmentInfo> NonAssignableDriveObjects { get; }
        /// <summary>
        /// Drive Objects that are assigned to the new control unit, but have not yet been configured.
        /// </summary>
        public IList<ControlUnitAssignmentInfo> OnOtherControlUnit { get; }

        /// <summary>
        /// The list of ControlUnit Types available to change.
        /// </summary>
        public IList<ChangeControlUnitModel> ChangeableControlUnitTypes { get; private set; }

        /// <summary>
        /// ControlUnitName comes from the adapter, while ControlUnitDbName is the name of the
        /// matching control unit data record; it can be null when no record is found.
        /// </summary>
        public string ControlUnitName { get; private set; }
        public string ControlUnitDbName { get; private set; }

        /// <summary>
        /// True only when the parent of this control unit holds more than one control unit, so at
        /// least one other target exists.
        /// </summary>
        public bool IsReassignmentEnabled { get; private set; }

        public bool IsServiceBusy
        {
            get => _isServiceBusy;
            private set
            {
                _isServiceBusy = value;
                ServiceBusyChanged?.Invoke(this, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores dependencies and builds empty lists and the state machine. The assignment
        /// service and logger go only to the state machine. No events are subscribed until
        /// Initialize runs.
        /// </summary>
        public AssignmentController(
            IProject project,
            IControlUnitAdapter controlUnitAdapter,
            IAxisDataForCuFactory axisDataForCuFactory,
            IFunctionModuleContainerFactory functionModuleContainerFactory,
            IControlElectronicsGroup controlElectronicsGroup,
            IControlElectronicsAdapter controlElectronics,
            ISizerGlobalization globalization,
            IDCLinkForCuDataFactory dcLinkDataForCuFactory,
            ILineModuleDataFactory lineModuleDataFactory,
            IControlUnitConfigInput4AxisAssignmentFactory configInput4AxisAssignmentFactory,
            IServiceBase<AssignmentInput,AssignmentResult> assignmentService,
            IAssignmentControllerStrategy controllerStrategy,
            ISizerLogger logger,
            IRepairControlUnitConfigControllerFactory repairConfigControllerFactory,
            ISizerPluginPopUpService pluginPopupService,
            IConverterForControlUnitFactory converterForControlUnitFactory,
            IDBAdapterForControlElectronics controlElectronicsDbAdapter,
            IFeatureToggleState featureToggleState,
            ICuReassignmentDataFactory cuReassignmentDataFactory,
            IServiceBase<GetReassignmentTargetsInput,GetReassignmentTargetsResult> utilizationService
            )
        {
            _project = project;
            _controlUnitAdapter = controlUnitAdapter;
            _functionModuleContainerFactory = functionModuleContainerFactory;
            _axisDataForCuFactory = axisDataForCuFactory;
            _controlElectronicsGroup = controlElectronicsGroup;
            _controlElectronics = controlElectronics;
            _globalization = globalization;
            _dcLinkDataForCuFactory = dcLinkDataForCuFactory;
            _lineModuleDataFactory = lineModuleDataFactory;
            _configInput4AxisAssignmentFactory = configInput4AxisAssignmentFactory;
            _controllerStrategy = controllerStrategy;
            _repairConfigControllerFactory = repairConfigControllerFactory;
            _pluginPopupService = pluginPopupService;
            _converterForControlUnitFactory = converterForControlUnitFactory;
            _controlElectronicsDbAdapter = controlElectronicsDbAdapter;
            _featureToggleState = featureToggleState;
            _cuReassignmentDataFactory = cuReassignmentDataFactory;
            _getReassignmentTargetsService = utilizationService;
            _axisPerformanceProvider = new AxisPerformanceProvider();

            AssignableDriveObjects = new List<ControlUnitAssignmentInfo>();
            AssignedDriveObjects = new List<ControlUnitAssignmentInfo>();
            NonAssignableDriveObjects = new List<ControlUnitAssignmentInfo>();
            OnOtherControlUnit = new List<ControlUnitAssignmentInfo>();
            // The state machine gets the same strategy instance this controller listens to, but it
            // is not started until Initialize.
            _stateMachine = new(assignmentService, controllerStrategy, logger);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills all lists and names from the strategy's current Result before subscribing, so that
        /// Result must already be readable here because UpdateAssignmentLists dereferences it.
        /// Subscription happens before the state machine starts, so results the state machine
        /// produces reach OnAssignmentChanged.
        /// </summary>
        public void Initialize()
        {
            // Null sender and arguments are fine, as the handler reads neither.
            OnAssignmentChanged(null, null);

            // Hook up the events
            _controllerStrategy.ResultChanged += OnAssignmentChanged;
            _controllerStrategy.ServiceStateChanged += OnServiceStateChanged;

            // Initialize the state machine.
            _stateMachine.Initialize();
        }

        /// <summary>
        /// Releases all resources used by this controller.
        /// </summary>
        public void Deinitialize()
        {
            // Detaches the exact handlers attached in Initialize, so this controller stops
            // reacting to strategy changes before the state machine shuts down.
            _controllerStrategy.ResultChanged -= OnAssignmentChanged;
            _controllerStrategy.ServiceStateChanged -= OnServiceStateChanged;

            // Deinitialize the state machine.
            _stateMachine?.Deinitialize();
        }

        /// <summary>
        /// Busy means any state other than ServiceSucceeded or ServiceFailed.
        /// </summary>
        private void OnServiceStateChanged(object sender, SearchServiceState state)
        {
            // Example: ServiceSucceeded or ServiceFailed yields false, and any other state, such
            // as one reported while a request runs, yields true.
            IsServiceBusy = state != SearchServiceState.ServiceSucceeded
                            && state != SearchServiceState.ServiceFailed;
        }

        /// <summary>
        /// The order matters only in that AssignmentChanged fires after every refresh step, so its
        /// listeners never see half-updated lists or names.
        /// </summary>
        private void OnAssignmentChanged(object sender, EventArgs e)
        {
            UpdateAssignmentLists();
            UpdateReassignmentEnability();
            UpdateControlUnitName();
            UpdateChangeableControlUnitTypes();
            AssignmentChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateControlUnitName()
        {
            ControlUnitName = _controlUnitAdapter.Name;
            // The CPU id comes from the control electronics that is this adapter's parent, not
            // from _controlElectronicsGroup.
            var cpuId = _project.ControlElectronics.GetControlElectronics(_controlUnitAdapter.ParentId).GetAssignedCPUId();

            // The database lookup by control unit id is used only when no CPU is assigned and the
            // CU3203 toggle is on. Every other case, including an empty CPU id with the toggle
            // off, uses the CPU's default control unit data.
            if (string.IsNullOrEmpty(cpuId) && _featureToggleState.EnableCU3203)
            {
                var selectedCuId = _controlUnitAdapter.GetSelectedControlUnitId();
                // Example: a selected id of 0 or 1 looks up record 1, and a selected id of 5 looks
                // up record 5.
                var cuTypeId = selectedCuId <= 1 ? 1 : selectedCuId;
                ControlUnitDbName = _controlElectronicsDbAdapter.GetControlUnitDataById(cuTypeId)?.Name;
            }
            else
            {
                ControlUnitDbName = _project.ControlElectronics.GetDefaultControlUnitData(cpuId)?.Name;
            }

            ControlUnitNameChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every AssignmentInfo from the strategy ends up in exactly one of the four lists.
        /// </summary>
        private void UpdateAssignmentLists()
        {
            AssignableDriveObjects.Clear();
            AssignedDriveObjects.Clear();
            NonAssignableDriveObjects.Clear();
            OnOtherControlUnit.Clear();

            // The cast lets line module containers union with axis containers as
            // PropertyContainer. The query is deferred, so it is evaluated again by each Any call
            // inside the loop.
            var drivesOfControlUnit = _controlUnitAdapter.GetLineModulePropertyContainers().Cast<PropertyContainer>().Union(_controlUnitAdapter.GetAxisPropertyContainers());
            Debug.WriteLine("CU Name: " + ControlUnitName);
            foreach (var assignmentInfo in _controllerStrategy.Result.AssignmentInfos)
            {
                //Do not show the device on any other assignable tabs
                if (drivesOfControlUnit.Any(x => x.ItemId == assignmentInfo.AssignedItemId))
                {
                    // The continue keeps items already on this control unit out of every other
                    // list, whatever their IsAssignable or IsAssignedToAnotherCu flags say.
                    AssignedDriveObjects.Add(assignmentInfo);
                    continue;
                }

                //Show the device on NonAssignable tab if they are not assignable
                if (!assignmentInfo.IsAssignable
                    && !assignmentInfo.IsAssignedToAnotherCu)
                {
                    // Not assignable and not on another control unit.
                    NonAssignableDriveObjects.Add(assignmentInfo);
                }
                else if (!assignmentInfo.IsAssignable)
                {
                    // Not assignable because it already sits on another control unit.
                    OnOtherControlUnit.Add(assignmentInfo);
                }
                else
                {
                    // Assignable items go here even when IsAssignedToAnotherCu is true.
                    AssignableDriveObjects.Add(assignmentInfo);
                }
            }
        }

        public void Assign(IEnumerable<string> itemIds)
        {
            // Materialized once so the input is enumerated a single time. An empty request returns
            // before any project call.
            var itemIdArray = itemIds.ToList();
            if (itemIdArray.Count == 0)
            {
                return;
            }

            // Deferred: the containers are built only when the project or repair controller
            // enumerates properties. Containers are made for all ids, including line modules.
            IEnumerable<PropertyContainer> properties = itemIdArray.Select(CreateDefaultPropertyContainer);

            var cpuId = _controlElectronicsGroup.GetAssignedCPUId();
            // When the group has no CPU (null id), this matches the prepended "not assigned"
            // entry. When the CPU is not in the filtered list, the result is null.
            var motionControlInfo = GetFilteredMotionControllers().FirstOrDefault(x => x.MotionControlID == cpuId);
            // Only ids that resolve to an axis feed the config input. Example: ids {A (axis), L
            // (line module)} give two property containers but filteredItemIds {A}.
            var filteredItemIds = itemIdArray.Where(x => _project.GetAxis(x) != null).ToArray();

            var configInput = _configInput4AxisAssignmentFactory.Create(_controlUnitAdapter.Id, filteredItemIds);
            UpdateArticleOnAssign(configInput, motionControlInfo, properties);
        }

        /// <summary>
        /// Reassign drive objects on the same control unit without unassignment
        /// </summary>
        public void ReassignItems(IEnumerable<string> itemIds, string sourceCuId, string targetCuId)
        {
            // Uses the unfiltered motion controller list, unlike Assign and UnAssign. Find returns
            // null when the group's CPU matches no motion controller.
            var motionControllerInfos = _project.GetMotionControllers().ToList();
            var selectedCPUId = _controlElectronicsGroup.GetAssignedCPUId();
            var motionControllerInfo = motionControllerInfos.Find(x => x.MotionControlID == selectedCPUId);
            // Axis types are those the target control unit supports under this motion controller;
            // they are passed on to whichever path performs the move.
            var supportedAxisTypes =
                _project.ControlElectronics.GetSupportedAxisTypesForCU(targetCuId, motionControllerInfo).ToArray();

            var cuAdapter = _project.ControlElectronics.GetControlUnit(targetCuId);
            // Only axis ids go into the config input, while the unfiltered itemIds are passed on
            // for the actual move.
            var filteredItemIds = itemIds.Where(x => _project.GetAxis(x) != null).ToArray();

            var configInput = _configInput4AxisAssignmentFactory.Create(cuAdapter.Id, filteredItemIds);

            // A null sourceCuId falls back to this controller's adapter id, so the move starts
            // from the current control unit.
            UpdateArticleOnReAssign(sourceCuId ?? _controlUnitAdapter.Id, targetCuId, configInput, motionControllerInfo, itemIds,
                supportedAxisTypes);
        }

        public void UnAssign(IEnumerable<string> itemIds)
        {
            // As in Assign, only ids that resolve to an axis reach the config input, but all ids
            // are unassigned.
            var filteredItemIds = itemIds.Where(x => _project.GetAxis(x) != null).ToArray();
            var configInput = _configInput4AxisAssignmentFactory.Create(_controlUnitAdapter.Id, filteredItemIds);
            UpdateArticleOnUnAssign(configInput, itemIds);
        }

        /// <summary>
        /// Example: with controllers M1, M2 and M3, where this group holds M1 and another group
        /// holds M2, the result is [not-assigned placeholder, M1, M3].
        /// </summary>
        private IEnumerable<MotionControlInfo> GetFilteredMotionControllers()
        {
            var allMotionControllers = _project.GetMotionControllers().ToList();
            // With no globalization service the placeholder's display text is null.
            var notAssignedText = _globalization?.GetTranslatedText("ID_Not_Assigned", true);
            var selectedCPUId = _controlElectronicsGroup.GetAssignedCPUId();
            var koc = new MotionControlInfo(null, notAssignedText, null);
            // Inserted at index 0 so the placeholder always comes first and matches a null CPU id.
            allMotionControllers.Insert(0, koc);

            //remove the currently selected CPU Ids
            var allControlElectronicsGroups = _project.ControlElectronics.GetControlElectronicsGroups();
            // Deferred query; Contains re-evaluates it for every motion controller tested in the
            // Where below.
            var allAssignedControllers = allControlElectronicsGroups.Select(x => x.GetAssignedCPUId());

            return allMotionControllers.Where(x => x.MotionControlID == null || x.MotionControlID == selectedCPUId || !allAssignedControllers.Contains(x.MotionControlID));
        }

        /// <summary>
        /// Items with axis data for the control unit get an AxisPropertyContainer; every other item
        /// is treated as a line module. This requires that a DC link can be found for that item,
        /// because its Id is read without a null check.
        /// </summary>
        private PropertyContainer CreateDefaultPropertyContainer(string itemId)
        {
            var axisDataForCu =  _axisDataForCuFactory.GetAxisDataForControlUnit(itemId);
            if (axisDataForCu != null)
            {
                var cpuId = _controlElectronicsGroup.GetAssignedCPUId();
                var cncSoftware = _project.ControlElectronics.GetCncSoftware(cpuId);
                var controlMode = axisDataForCu.ControlMode;
                // Function modules are chosen from the axis type and the CNC software of the
                // group's CPU, minus any modules the axis data's provider marks as not supported.
                var functionModules = _controlUnitAdapter.GetFunctionModules(axisDataForCu.AxisType, cncSoftware, axisDataForCu.FunctionModuleProvider?.GetNonSupportedFunctionModules());
                // This converter data can be null; the performance call below then uses
                // construction type 0 and a null frame size.
                var converterDataForControlUnit = _converterForControlUnitFactory.GetConverterDataForControlUnit(itemId);

                return new AxisPropertyContainer
                {
                    ItemId = itemId,
                    Performance = _axisPerformanceProvider.GetDefault(
                        controlMode,
                        axisDataForCu.StandardSupplySystem,
                        (TypeOfConstruction)(converterDataForControlUnit?.GetTypeOfConstruction() ?? 0),
                        converterDataForControlUnit?.GetFrameSizeOfSelectedConverter(),
                        axisDataForCu.CombiSlotType?.IsExpansion() ?? false),
                    FunctionModules =
                        _functionModuleContainerFactory.CreateFromCurrent(controlMode, functionModules, current: null)
                };
            }

            // Only the first line module info for the DC link is used; when none exists,
            // TypeOfConstruction falls back to Unknown.
            var lineModuleInfoForCu = _dcLinkDataForCuFactory
                .GetLineModuleInfoForCU(_project.GetDCLinkByDevice(itemId).Id, _lineModuleDataFactory)
                .FirstOrDefault();

            return new LineModulePropertyContainer
            {
                ItemId = itemId,
                SamplingTime = DefaultLMSamplingTime,
                IsFirstLineModuleOnCu = false, //sequence is important, set prop after calling factory which sets it
                TypeOfConstruction = lineModuleInfoForCu?.TypeOfConstruction ?? TypeOfConstruction.Unknown
            };
        }

        private void UpdateReassignmentEnability()
        {
            // Counts every control unit under the parent, including this one.
            var controlUnitAdapters = _controlElectronics.GetControlUnits(_controlUnitAdapter.ParentId).Count();
            IsReassignmentEnabled = controlUnitAdapters > 1;
        }

        /// <summary>
        /// Builds reassignment data for all control units under the same parent, blocks on
        /// RequestSync until the service answers, and returns its Targets as an immutable array.
        /// </summary>
        public ImmutableArray<ReassignmentTarget> GetReassignmentTargets()
        {
            var input = new GetReassignmentTargetsInput
            {
                ControlUnits = _cuReassignmentDataFactory.Create(_controlUnitAdapter.ParentId).ToArray()
            };
            return _getReassignmentTargetsService.RequestSync(input).Targets.ToImmutableArray();
        }

        private void UpdateChangeableControlUnitTypes()
        {
            IEnumerable<ControlUnitData> cuData;

            var assignedCpuId = _controlElectronicsGroup.GetAssignedCPUId();
            // True when a CPU id is present. The value is negated when passed to GetCuTypes, so
            // there the isNotAssignedCPU parameter is true exactly when the CPU id is null or
            // empty.
            var isNotAssignedCPU = !string.IsNullOrEmpty(assignedCpuId);

            if (isNotAssignedCPU)
            {
                cuData = _project.ControlElectronics.GetAvailableControlUnits(assignedCpuId);
            }
            else
            {
                // This call adds CUs with manual type calculation for dialogue purposes
                cuData = _project.ControlElectronics.GetAvailableControlUnits();
            }

            // Null or empty data still raises ChangeableControlUnitTypesChanged, with an empty
            // list.
            if (cuData == null || cuData.Any() is false)
            {
                RefreshChangeableControlUnitTypes(new List<ChangeControlUnitModel>());
                return;
            }

            var cuTypes = GetCuTypes(
                assignedCpuId,
                !isNotAssignedCPU,
                cuData);

            RefreshChangeableControlUnitTypes(cuTypes);
        }

        /// <summary>
        /// Checks run in a fixed order. An NX module uses the NX rules. A CU3x0 uses the CU3x0
        /// rules while the NX quota has room. Otherwise, with the CU3203 toggle on and no CPU
        /// assigned, it offers one entry of another generation. Any other case returns an empty
        /// list.
        /// </summary>
        private List<ChangeControlUnitModel> GetCuTypes(string assignedCpuId, bool isNotAssignedCPU, IEnumerable<ControlUnitData> cuData)
        {
            var controlUnitTypeQuotas = GetControlUnitTypeQuotas(assignedCpuId);

            var selectedCuId = _controlUnitAdapter.GetSelectedControlUnitId();
            var controlUnitType = _controlUnitAdapter.GetControlUnitType();
            if (controlUnitType.IsNxModule())
            {
                return GetCuTypesForNxModule(isNotAssignedCPU, cuData, selectedCuId, controlUnitTypeQuotas);
            }

            // A CU3x0 whose NX quota is full does not return here; it falls through to the
            // generation check below.
            if (controlUnitType == ControlUnitType.CU3x0)
            {
                //WPA currently supports ONLY NX modules
                if (controlUnitTypeQuotas.NumberOfNxModules < controlUnitTypeQuotas.MaxNxModules)
                {
                    return GetCuTypesForCU3x0(cuData, controlUnitTypeQuotas);
                }
            }

            if (_featureToggleState.EnableCU3203 & isNotAssignedCPU)
            {
                var selectedCuGeneration = _controlUnitAdapter.GetControlUnitGeneration();

                // Requires at least one entry whose generation is neither None nor the selected
                // one, since First throws InvalidOperationException otherwise.
                var cuItem = cuData.First(x => x.Generation != ControlUnitGeneration.None && x.Generation != selectedCuGeneration);

                return new List<ChangeControlUnitModel> { CreateModel(cuItem) };
            }

            return new List<ChangeControlUnitModel>();
        }

        /// <summary>
        /// Limits come from the CPU's data, and current counts are those of this group's control
        /// units per type.
        /// </summary>
        private ControlUnitTypeQuotas GetControlUnitTypeQuotas(string assignedCpuId)
        {
            var cpuData = _project.ControlElectronics.GetCentralProcessingUnitData(assignedCpuId);
            var numberOfCU3x0 = _project.ControlElectronics.GetControlUnitCountFromType(_controlElectronicsGroup.Id, ControlUnitType.CU3x0);
            var numberOfNx10 = _project.ControlElectronics.GetControlUnitCountFromType(_controlElectronicsGroup.Id, ControlUnitType.NX10);
            var numberOfNx15 = _project.ControlElectronics.GetControlUnitCountFromType(_controlElectronicsGroup.Id, ControlUnitType.NX15);

            // When no CPU data is found, the Max values are null. A lifted < comparison against
            // null is false, so a quota check against such a limit never adds a type.
            return new ControlUnitTypeQuotas
            {
                MaxCU3x0 = cpuData?.MaxCU3x0,
                MaxNx10Modules = cpuData?.MaxNx10,
                MaxNx15Modules = cpuData?.MaxNx15,
                MaxNxModules = cpuData?.MaxNxModules,
                NumberOfCU3x0 = numberOfCU3x0,
                NumberOfNx10Modules = numberOfNx10,
                NumberOfNx15Modules = numberOfNx15
            };
        }

        /// <summary>
        /// Example: selected NX10 with id 7, cuData [first entry, NX10(7), NX15(9), CU3x0(3)], NX15
        /// at 1 of 2, CU3x0 at 0 of 1, and no CPU gives [first entry, NX15, CU3x0].
        /// </summary>
        private static List<ChangeControlUnitModel> GetCuTypesForNxModule(bool isNotAssignedCPU, IEnumerable<ControlUnitData> cuData,
            int selectedCuId,
            ControlUnitTypeQuotas controlUnitTypeQuotas)
        {
            var cuTypes = new List<ChangeControlUnitModel>();
            if (isNotAssignedCPU)
            {
                // The caller has already returned on empty data, so this first entry exists.
                cuTypes.Add(CreateModel(cuData.FirstOrDefault()));
            }

            // Only the first NX entry whose id differs from the selected one is considered, so at
            // most one NX type is offered.
            var selectedNxModuleData = cuData.Where(x => x.GetControlUnitTypeEnum().IsNxModule()).Where(x => x.ControlUnitId != selectedCuId).FirstOrDefault();
            if (selectedNxModuleData != null)
            {

                // The entry has a single type, so at most one of these two checks adds it, and
                // only while that type's count is below its limit.
                if (selectedNxModuleData.ControlUnitType == ControlUnitType.NX10 &&
                    controlUnitTypeQuotas.NumberOfNx10Modules < controlUnitTypeQuotas.MaxNx10Modules)
                {
                    cuTypes.Add(CreateModel(selectedNxModuleData));
                }

                if (selectedNxModuleData.ControlUnitType == ControlUnitType.NX15 &&
                    controlUnitTypeQuotas.NumberOfNx15Modules < controlUnitTypeQuotas.MaxNx15Modules)
                {
                    cuTypes.Add(CreateModel(selectedNxModuleData));
                }
            }

            if (controlUnitTypeQuotas.NumberOfCU3x0 < controlUnitTypeQuotas.MaxCU3x0)
            {
                // Only the first CU3x0 entry is offered, and only while the CU3x0 count is below
                // its limit.
                var cuData30 = cuData.FirstOrDefault(x => x.GetControlUnitTypeEnum() == ControlUnitType.CU3x0);
                if (cuData30 != null)
                {
                    cuTypes.Add(CreateModel(cuData30));
                }
            }

            return cuTypes;
        }

        /// <summary>
        /// Adds every NX15 entry and then every NX10 entry, each group only while its own count is
        /// below its limit.
        /// </summary>
        private static List<ChangeControlUnitModel> GetCuTypesForCU3x0(IEnumerable<ControlUnitData> cuData, ControlUnitTypeQuotas controlUnitTypeQuotas)
        {
            var cuTypes=  new List<ChangeControlUnitModel>();
            if (controlUnitTypeQuotas.NumberOfNx15Modules < controlUnitTypeQuotas.MaxNx15Modules)
            {
                foreach (var nx15Data in cuData.Where(x => x.GetControlUnitTypeEnum().IsNx15Module()))
                {
                    cuTypes.Add(CreateModel(nx15Data));
                }
            }

            if (controlUnitTypeQuotas.NumberOfNx10Modules < controlUnitTypeQuotas.MaxNx10Modules)
            {
                foreach (var nx10Data in cuData.Where(x => x.GetControlUnitTypeEnum().IsNx10Module()))
                {
                    cuTypes.Add(CreateModel(nx10Data));
                }
            }
            return cuTypes;
        }

        private void RefreshChangeableControlUnitTypes(IList<ChangeControlUnitModel> cuTypes)
        {
            // The list is replaced rather than changed in place, unlike the four assignment lists.
            ChangeableControlUnitTypes = cuTypes;
            ChangeableControlUnitTypesChanged?.Invoke(this, EventArgs.Empty);
        }

        private static ChangeControlUnitModel CreateModel(ControlUnitData controlUnitData)
        {
            // Only the id and name are carried over; the id is what ChangeControlUnitType later
            // receives.
            return new ChangeControlUnitModel
            {
                Id = controlUnitData.ControlUnitId,
                Name = controlUnitData.Name,
            };
        }

        /// <param name="targetControlUnitId">Id of adapter <see cref="ChangeControlUnitModel"/> which represents the target cu type name.</param>
        public void ChangeControlUnitType(int targetControlUnitId)
        {
            var lineModules = _controlUnitAdapter.GetAxisPropertyContainers();
            var itemIds = new List<string>();
            // Collects the item ids of the axis containers currently on this control unit.
            itemIds.AddRange(lineModules.Select(x => x.ItemId));

            var axisIds = itemIds.AsEnumerable();
            var allowedAxisTypes = Array.Empty<AxisType>();

            //When no CU3x0 exist anymore on the CP, no axis added (control type calculation),
            //we need to determine the allowed axis types before we can change the type
            if (axisIds.Any())
            {
                var axisId = axisIds.First();
                // Only the first axis decides the motion control, and therefore the allowed axis
                // types.
                var motionControlInfo = _project.GetMotionControlFromAxis(axisId);
                allowedAxisTypes = _project.ControlElectronics.GetSupportedAxisTypesForMotionControl(motionControlInfo).ToArray();
            }

            var cpuId = _controlElectronicsGroup.GetAssignedCPUId();
            var cncSoftware = _project.ControlElectronics.GetCncSoftware(cpuId);
            _controlUnitAdapter.ChangeControlUnitType(targetControlUnitId, allowedAxisTypes, cncSoftware);
        }

        #endregion

        #region UpdateArticle

        /// <summary>
        /// The popup appears only for a CU3x0 with an update-article controller. Applied articles
        /// make the repair controller perform the assignment and skip the plain path. No
        /// controller, another type, a null result or no updated articles all lead to
        /// AssignPropertyContainer.
        /// </summary>
        private void UpdateArticleOnAssign(
            IConfigInputFromController configInput,
            MotionControlInfo motionControlInfo,
            IEnumerable<PropertyContainer> properties)
        {
            var repairConfigController = _repairConfigControllerFactory.Create(_project.ControlElectronics, _controlUnitAdapter, configInput);
            var updateArticleController = repairConfigController.CreateUpdateArticleController();

            if (updateArticleController is not null && _controlUnitAdapter.GetControlUnitType() == ControlUnitType.CU3x0)
            {
                var updateArticlesResult =
                    NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, _pluginPopupService, true, false);
                if (updateArticlesResult != null && updateArticlesResult.UpdatedArticles.Any())
                {
                    repairConfigController.SetUpdatedArticlesOnAssign(updateArticlesResult.UpdatedArticles, motionControlInfo, properties);
                    return;
                }
            }
            _project.ControlElectronics.AssignPropertyContainer(_controlUnitAdapter.Id, motionControlInfo, properties);
        }

        /// <summary>
        /// The repair controller is built for the target control unit, while the CU3x0 check uses
        /// this controller's own adapter. A null motion controller passes a null id to the CNC
        /// software lookup.
        /// </summary>
        private void UpdateArticleOnReAssign(
            string sourceCuId,
            string targetCuId,
            IConfigInputFromController configInput,
            MotionControlInfo motionControlInfo,
            IEnumerable<string> itemIds,
            IEnumerable<AxisType> supportedAxisTypes)
        {
            var cncSoftware = _controlElectronics.GetCncSoftware(motionControlInfo?.MotionControlID);
            var cuAdapter = _project.ControlElectronics.GetControlUnit(targetCuId);
            var repairConfigController = _repairConfigControllerFactory.Create(_project.ControlElectronics, cuAdapter, configInput);
            var updateArticleController = repairConfigController.CreateUpdateArticleController();

            if (updateArticleController is not null && _controlUnitAdapter.GetControlUnitType() == ControlUnitType.CU3x0)
            {
                var updateArticlesResult =
                    NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, _pluginPopupService, true, false);
                if (updateArticlesResult != null && updateArticlesResult.UpdatedArticles.Any())
                {
                    repairConfigController.SetUpdatedArticlesOnReAssign(sourceCuId ?? _controlUnitAdapter.Id, targetCuId, updateArticlesResult.UpdatedArticles, motionControlInfo, itemIds, supportedAxisTypes);
                    return;
                }
            }

            //Unchecked scenario: Reassignment of NX modules
            if (!string.IsNullOrEmpty(sourceCuId))
            {
                // The source adapter performs the move, with the target's supported axis types and
                // the CNC software found above.
                var sourceControlUnitAdapter = _project.ControlElectronics.GetControlUnit(sourceCuId);
                sourceControlUnitAdapter.ReassignItems(itemIds, targetCuId, supportedAxisTypes.ToArray(), cncSoftware);
            }
            else
            {
                _controlUnitAdapter.ReassignItems(itemIds, targetCuId, supportedAxisTypes.ToArray(), cncSoftware);
            }

        }

        /// <summary>
        /// Finds the motion controller the same way Assign does. The popup path can hand the
        /// unassignment to the repair controller; otherwise all the given ids are unassigned
        /// directly.
        /// </summary>
        private void UpdateArticleOnUnAssign(IConfigInputFromController configInput,
            IEnumerable<string> itemIds)
        {
            var cpuId = _controlElectronicsGroup.GetAssignedCPUId();
            var motionControlInfo = GetFilteredMotionControllers().FirstOrDefault(x => x.MotionControlID == cpuId);

            var repairConfigController = _repairConfigControllerFactory.Create(_project.ControlElectronics, _controlUnitAdapter, configInput);
            var updateArticleController = repairConfigController.CreateUpdateArticleController();

            if (updateArticleController is not null && _controlUnitAdapter.GetControlUnitType() == ControlUnitType.CU3x0)
            {
                var updateArticlesResult =
                    NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, _pluginPopupService, true, false);
                if (updateArticlesResult != null && updateArticlesResult.UpdatedArticles.Any())
                {
                    repairConfigController.SetUpdatedArticlesOnUnAssign(_controlUnitAdapter.Id, updateArticlesResult.UpdatedArticles, motionControlInfo, itemIds);
                    return;
                }
            }
            _project.ControlElectronics.UnassignPropertyContainer(_controlUnitAdapter.Id, itemIds);
        }

        #endregion
    }
}

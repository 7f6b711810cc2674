/*
 * Lets the UI pick which motion controller (CPU) is assigned to a control electronics group and
 * keeps the project in step with that choice. The list offered is the project's motion controllers
 * with a leading "not assigned" entry, minus controllers already assigned to other groups.
 * AssignCpu stores the chosen entry and either assigns it at once or, when the default control
 * unit data has a configuration, starts a configuration run through a strategy driven by a state
 * machine. When that run produces a result, OnStartConfigurationResultChanged assigns or unassigns
 * the CPU with the new configuration, based on the entry AssignCpu stored. Initialize must run
 * first to register for change notifications and strategy events, and Deinitialize undoes both;
 * registered changes surface as DataChange and the strategy's service state as StartConfigState.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Microsoft.Practices.Prism.Mvvm;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Shared.CE.DomainModel;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers
{
    public sealed class CePropertiesController : ICePropertiesController, IChangeNotifiable
    {
        /// <summary>
        /// Notification codes registered against this group's Id in Initialize.
        /// </summary>
        private readonly HashSet<int> _controlElectronicsGroupNotifications =
            new HashSet<int>
            {
                90000
            };

        /// <summary>
        /// Notification codes registered against the project group id in Initialize.
        /// </summary>
        private readonly HashSet<int> _projectNotifications =
            new HashSet<int>
            {
                15022
            };

        private readonly IProject _project;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly IControlElectronicsGroup _controlElectronics;
        private readonly IConfigurator _configurator;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Runs the start-configuration service with the strategy below; the strategy reports
        /// result and state back through events handled in this class.
        /// </summary>
        private ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult> _startConfigurationStateMachine;
        private readonly StartControlUnitConfigurationControllerStrategy _startConfigurationControllerStrategy;
        private SearchServiceState _startConfigState;
        /// <summary>
        /// Entry chosen by the last AssignCpu call. It is read again when the configuration result
        /// arrives, so the result is applied to that choice rather than to the current assignment.
        /// </summary>
        private MotionControlInfo _motionControlInfo;

        /// <summary>
        /// Rebuilt on every read, so it reflects assignments made by other groups since the last
        /// read.
        /// </summary>
        public IEnumerable<MotionControlInfo> MotionControllers => GetFilteredMotionControllers();

        public string AssignedCPUId => GetAssignedCPUId();

        public SearchServiceState StartConfigState
        {
            get => _startConfigState;
            set
            {
                // Raises StartConfigStateChanged only on a real change, so repeated identical
                // states from the strategy cause no extra notifications.
                if (value != _startConfigState)
                {
                    _startConfigState = value;

                    StartConfigStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public CePropertiesController(IChangeObserver changeObserver,
                                      IProject project,
                                      IControlElectronicsGroup controlElectronics,
                                      ISizerGlobalization sizerGlobalization,
                                      IConfigurator configurator,
                                      IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                                      IControlUnitConfigFactory controlUnitConfigFactory,
                                      IControlUnitConfigInputBuilderFactory configInputBuilderFactory,
                                      ISizerLogger logger)
        {
            _changeObserver = changeObserver;
            _project = project;
            _sizerGlobalization = sizerGlobalization;
            _controlElectronics = controlElectronics;
            _configurator = configurator;
            _controlUnitConfigFactory = controlUnitConfigFactory;

            // The current culture is read once here and handed to the strategy.
            _startConfigurationControllerStrategy =
                new StartControlUnitConfigurationControllerStrategy(_controlUnitConfigFactory,
                                                                    configInputBuilderFactory,
                                                                    sizerGlobalization.GetCurrentCulture());

            _startConfigurationStateMachine =
                new ControllerStateMachine<IServiceBase<StartConfigurationInput, StartConfigurationResult>, StartConfigurationInput, StartConfigurationResult>(
                    startConfiguration,
                    _startConfigurationControllerStrategy,
                    logger);
        }

        public event EventHandler DataChange;

        public event EventHandler StartConfigStateChanged;

        /// <summary>
        /// Handlers are attached before the state machine is initialized, so results or states
        /// reported during its initialization already reach them.
        /// </summary>
        public void Initialize()
        {
            _changeObserver.Register(this, _controlElectronics.Id, _controlElectronicsGroupNotifications);
            _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);

            _startConfigurationControllerStrategy.ResultChanged += OnStartConfigurationResultChanged;
            _startConfigurationControllerStrategy.StateChanged += OnStartConfigurationStateChanged;

            _startConfigurationStateMachine.Initialize();
        }

        public void Deinitialize()
        {
            // Removes both observer registrations made in Initialize.
            _changeObserver.UnRegisterAll(this);

            _startConfigurationControllerStrategy.ResultChanged -= OnStartConfigurationResultChanged;
            _startConfigurationControllerStrategy.StateChanged -= OnStartConfigurationStateChanged;

            _startConfigurationStateMachine?.Deinitialize();
        }

        /// <summary>
        /// Applies a finished configuration run. A missing configuration changes nothing; otherwise
        /// the stored entry decides whether the CPU is unassigned or assigned together with the
        /// group's connected axes.
        /// </summary>
        private void OnStartConfigurationResultChanged(object sender, EventArgs e)
        {
            if (sender is StartControlUnitConfigurationControllerStrategy controller)
            {
                var configuration = ((GetConfigurationResult)controller.Result)?.Configuration;

                if (configuration == null)
                {
                    return;
                }

                // True both for the "not assigned" entry, whose id is null, and when AssignCpu
                // found no match and left the field null; either way the currently assigned CPU is
                // unassigned.
                if (_motionControlInfo?.MotionControlID == null)
                {
                    _project.ControlElectronics.UnassignCpu(AssignedCPUId, _controlElectronics.Id, configuration);
                }
                else
                {
                    var connectedAxes = GetConnectedAxes();
                    _project.ControlElectronics.AssignCpuWithConfig(_controlElectronics.Id, _motionControlInfo, connectedAxes, configuration);
                }
            }
        }

        /// <summary>
        /// Copies the strategy's service state into StartConfigState, which raises the change event
        /// only when it differs.
        /// </summary>
        private void OnStartConfigurationStateChanged(object sender, EventArgs e)
        {
            if (_startConfigurationControllerStrategy == null)
            {
                return;
            }

            StartConfigState = _startConfigurationControllerStrategy.ServiceState;
        }

        public void AssignCpu(string cpuId)
        {
            // A null cpuId picks the "not assigned" entry, whose null id later means unassign; no
            // match leaves _motionControlInfo null.
            _motionControlInfo = GetFilteredMotionControllers().FirstOrDefault(x => x.MotionControlID == cpuId);

            // Passes the matched entry's id, which is null for "not assigned" or for an id that
            // was not found.
            var cu = _project.ControlElectronics.GetDefaultControlUnitData(_motionControlInfo?.MotionControlID);

            var isIntegrated = cu.ControlUnitType == ControlUnitType.Integrated;

            // Looks up the order number by the raw cpuId argument, not by the matched entry.
            var cpuOrderNumber = _project.ControlElectronics.GetControllerOrderNumber(cpuId);

            // Example: a CPU with order number "X" keeps "X" on a non-integrated control unit,
            // while an integrated one, or a CPU with a blank order number, takes cu.OrderNumber.
            var actualOrderNumber = cpuOrderNumber;

            // Integrated control units always use the control unit's own order number. Other types
            // use it only when the CPU has no order number.
            if (string.IsNullOrWhiteSpace(actualOrderNumber) || isIntegrated)
            {
                actualOrderNumber = cu.OrderNumber;
            }

            // Order number of the CPU assigned before this call; paired with the new one when
            // building the order numbers for the configuration run.
            var currentCpuOrderNumber = _project.ControlElectronics.GetControllerOrderNumber(AssignedCPUId);
            var cncSoftware = _project.ControlElectronics.GetCncSoftware(_motionControlInfo?.MotionControlID);

            // With a configuration, the project is not changed here; the assignment happens later
            // in OnStartConfigurationResultChanged. Without one, it is applied immediately below.
            if (cu?.HasConfig == true)
            {
                // Uses the group's first control unit device; if the project has no such control
                // unit, nothing starts, although _motionControlInfo already holds the new choice.
                var currentKey = _controlElectronics.GetFirstControlUnitDeviceId();

                var controlUnit = _project.ControlElectronics.GetControlUnit(currentKey);

                if (controlUnit == null)
                {
                    return;
                }

                var orderNumbers = _controlUnitConfigFactory.CreateOrderNumbers(controlUnit.Id, currentCpuOrderNumber, actualOrderNumber);

                // Consequences come from the configurator for the control unit's current order
                // numbers, before the new CPU takes effect.
                var configurationConsequences = GetConfigurationConsequences(controlUnit);

                var lineModulePropertyDataContainer = controlUnit.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);

                var axisPropertyContainers = controlUnit?.GetAxisPropertyContainers();

                _startConfigurationControllerStrategy.RaiseStartConfiguration(orderNumbers,
                                                                              controlUnit.Id,
                                                                              cu.ControlUnitId,
                                                                              cpuOrderNumber,
                                                                              cncSoftware,
                                                                              configurationConsequences,
                                                                              lineModulePropertyDataContainer,
                                                                              axisPropertyContainers,
                                                                              cpuId);
            }
            else
            {
                // On this path choosing "not assigned" changes nothing; only a real controller id
                // is assigned, along with the axes connected to the group's control units.
                if (_motionControlInfo?.MotionControlID != null)
                {
                    var connectedAxes = GetConnectedAxes();
                    _project.ControlElectronics.AssignCpu(_controlElectronics.Id, _motionControlInfo, connectedAxes);
                }
            }
        }

        /// <summary>
        /// Queries the configurator for the control unit's current order numbers in a context built
        /// from the default control unit data of the assigned CPU, the CNC software of the chosen
        /// entry, the parent group's assigned CPU order number, the first line module on the
        /// control unit and its axis containers. The call is not cancellable; it returns the
        /// primary consequence dictionary, or null when the status or its consequence is missing.
        /// </summary>
        private IDictionary<string, object> GetConfigurationConsequences(IReadonlyControlUnitAdapter controlUnit)
        {
            var cu                   = _project.ControlElectronics.GetDefaultControlUnitData(GetAssignedCPUId());
            var orderNumbers         = _controlUnitConfigFactory.GetOrderNumbers(controlUnit.Id);

            var lineModulePropertyContainer
                = controlUnit.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);

            var cncSoftware          = _project.ControlElectronics.GetCncSoftware(_motionControlInfo?.MotionControlID);
            var cpuOrderNumber       = _project.ControlElectronics.GetControlElectronics(controlUnit.ParentId)?.GetAssignedCPUOrderNumber();
            var axisPropertyContainers = controlUnit?.GetAxisPropertyContainers();

            var configContext = _controlUnitConfigFactory.GetConfigContextParameters(cu.ControlUnitId,
                                                                                     cpuOrderNumber,
                                                                                     cncSoftware,
                                                                                     lineModulePropertyContainer,
                                                                                     axisPropertyContainers);

            var configurationResult  = _configurator.GetStatus(orderNumbers,
                                                               configContext,
                                                               _sizerGlobalization.GetCurrentCulture(),
                                                               CancellationToken.None);

            return configurationResult?.ConfigurationConsequence?.PrimaryConsequenceDictionary;
        }

        /// <summary>
        /// Example: controllers A, B and C, where this group holds B and another group holds C,
        /// yield "not assigned", A, B. The "not assigned" entry is inserted at index 0 so it comes
        /// first.
        /// </summary>
        private IEnumerable<MotionControlInfo> GetFilteredMotionControllers()
        {
            var allMotionControllers = _project.GetMotionControllers().ToList();

            var notAssigned = _sizerGlobalization?.GetTranslatedText("ID_Not_Assigned", true);

            var selectedCPUId = GetAssignedCPUId();

            var emptyOption = new MotionControlInfo(null, notAssigned, null);
            allMotionControllers.Insert(0, emptyOption);

            var allControlElectronics = _project.ControlElectronics.GetControlElectronicsGroups();
            // Groups without a CPU contribute null here; the first condition below already admits
            // the null-id entry, so this has no effect on it.
            var allAssignedControllers = allControlElectronics.Select(x => x.GetAssignedCPUId());

            // Deferred: the filter and the assigned-CPU lookup run each time the result is
            // enumerated.
            return allMotionControllers.Where(x => x.MotionControlID is null
                                                || x.MotionControlID == selectedCPUId
                                                || allAssignedControllers.Contains(x.MotionControlID) is false);
        }

        private string GetAssignedCPUId() => _controlElectronics?.GetAssignedCPUId();

        /// <summary>
        /// Ids of the targets of every control-unit-to-axis logical connection across all control
        /// units of this group.
        /// </summary>
        private IEnumerable<string> GetConnectedAxes() =>
            _controlElectronics.GetControlUnits()
                               .SelectMany(x => x.GetLogicalConnections()
                                                 .Where(w => w.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection)
                                                 .Select(y => y.Target.Id));

        /// <summary>
        /// The content of the notifications is ignored; any registered change raises DataChange.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            DataChange?.Invoke(this, EventArgs.Empty);
        }
    }
}

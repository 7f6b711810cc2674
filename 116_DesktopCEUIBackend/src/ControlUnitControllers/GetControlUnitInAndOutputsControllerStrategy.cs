/*
 * Builds the search input for looking up a control unit's in- and outputs, and relays the search
 * service's state and result back to listeners. The caller pulls input through GetInputData, which
 * combines the selected control unit id, optional CPU validation data and per-type terminal module
 * counts; the option-board entry in those counts comes from a configurator status query.
 * SetSearchServiceState and SetSearchServiceResult go through private property setters that raise
 * StateChanged and ResultChanged. RegisterForEvents subscribes to change codes on the project
 * group, the control electronics group and the control unit, and every notification only raises
 * InputChanged so that the caller can fetch fresh input.
 */
namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    using global::Siemens.Sizer.ConfigurationEngineInterface;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Shared.CE.Infrastructure.Adapter.Interfaces;
    using Shared.CE.Infrastructure.Factories.Interfaces;

    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Common.Infrastructure.Commons;
    using Shared.Common.Infrastructure.Commons.ChangeListener;
    using Shared.Common.Infrastructure.Globalization;
    using Shared.Project.Infrastructure.Adapter.Interfaces;

    using Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;
    using Shared.CE.DomainModel.Validation;

    using Desktop.Common.Infrastructure.Commons.Observer;
    using Desktop.Common.UI.Backend.Controller;

    public class GetControlUnitInAndOutputsControllerStrategy
        : IControllerStrategy<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>, IChangeNotifiable
    {
        /// <summary>
        /// The configurator's option-board value is compared against these strings; "TB30" is
        /// matched and used as a count key unchanged.
        /// </summary>
        private const string TB30 = "TB30";
        private const string TB30_3 = "TB30_3";
        /// <summary>
        /// The configurator reports this variant with a hyphen, but it is added to the counts under
        /// the underscore key TB30_3, so consumers of the input see "TB30_3" and never "TB30-3".
        /// </summary>
        private const string TB30_3_Consequence = "TB30-3";

        private readonly IReadOnlyProject _projectAdapter;
        private readonly IControlUnitAdapter _controlUnitAdapter;
        private readonly IControlElectronicsGroup _controlElectronicsGroup;
        private readonly IConfigurator _configurator;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
        private readonly IChangeObserver _changeObserver;

        private SearchServiceState _state;
        private GetControlUnitInAndOutputsResult _result;

        /// <summary>
        /// Change codes per source, passed to the observer in RegisterForEvents; the project set is
        /// registered against the project group id, the next set against the control electronics
        /// group id, and the last against the control unit id.
        /// </summary>
        private readonly HashSet<int> _projectNotifications = new HashSet<int> { 15026 };
        private readonly HashSet<int> _controlElectronicsGroupNotifications = new HashSet<int> { 90000 };
        private readonly HashSet<int> _controlUnitNotifications = new HashSet<int> { 90104, 90103 };

        /// <summary>
        /// Raised when the main input (search criteria) of the controller has changed.
        /// </summary>
        public event EventHandler InputChanged;

        /// <summary>
        /// Raised when the controller state has changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Raised when the search result has changed.
        /// </summary>
        public event EventHandler ResultChanged;

        /// <summary>
        /// Gets an option that tells about the state of the controller.
        /// </summary>
        public SearchServiceState State
        {
            get => _state;
            // Only SetSearchServiceState writes this; StateChanged fires on every assignment, even
            // when the value is unchanged.
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets an option that hold the search result of the controller.
        /// </summary>
        public GetControlUnitInAndOutputsResult Result
        {
            get => _result;
            // Only SetSearchServiceResult writes this; ResultChanged fires on every assignment,
            // including null results.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public GetControlUnitInAndOutputsControllerStrategy(
            IChangeObserver changeObserver,
            IReadOnlyProject project,
            IControlUnitAdapter controlUnitAdapter,
            IConfigurator configurator,
            ISizerGlobalization sizerGlobalization,
            IControlUnitConfigFactory controlUnitConfigFactory)
        {
            _projectAdapter = project;
            _controlUnitAdapter = controlUnitAdapter;
            // Resolved once from the control unit's parent id, so registrations, CPU lookups and
            // configuration queries all use the group found at construction.
            _controlElectronicsGroup = _projectAdapter.ControlElectronics.GetControlElectronics(_controlUnitAdapter.ParentId);
            _configurator = configurator;
            _sizerGlobalization = sizerGlobalization;
            _changeObserver = changeObserver;
            _controlUnitConfigFactory = controlUnitConfigFactory;
        }

        public GetControlUnitInAndOutputsInput GetInputData()
        {
            var controlUnitId = _controlUnitAdapter.GetSelectedControlUnitId();
            var cpuId = _controlElectronicsGroup.GetAssignedCPUId();

            CpuValidationData cpuValidationData = null;
            // A null, empty or whitespace CPU id means no CPU is assigned; cpuValidationData then
            // stays null and the input carries null.
            if (!string.IsNullOrWhiteSpace(cpuId))
            {
                var cpuOrderNumber = _projectAdapter.ControlElectronics.GetCpuOrderNumber(cpuId);
                var cncSoftware = _projectAdapter.ControlElectronics.GetCncSoftware(cpuId);

                cpuValidationData = new CpuValidationData { CpuOrderNumber = cpuOrderNumber, CncSoftware = cncSoftware };
            }

            // This queries the configurator through GetConfigurationStatus on every call, so each
            // input build also pays for a configuration status request.
            var terminalModules = GetTerminalModuleCounts();

            return new GetControlUnitInAndOutputsInput(controlUnitId, cpuValidationData, terminalModules);
        }

        public ValidationState GetStateOfInputs()
        {
            // Always reports valid, whatever the inputs hold.
            return ValidationState.Valid;
        }

        public void SetSearchServiceProgress(int progress)
        {
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            // Routed through the property so StateChanged is raised.
            State = state;
        }

        public void SetSearchServiceResult(GetControlUnitInAndOutputsResult result)
        {
            // Routed through the property so ResultChanged is raised.
            Result = result;
        }

        public void RegisterForEvents()
        {
            // Each registration pairs one source id with its own code set, so a code from one set
            // does not trigger for another source.
            _changeObserver.Register(this, _projectAdapter.GetProjectGroupId(), _projectNotifications);
            _changeObserver.Register(this, _controlElectronicsGroup.Id, _controlElectronicsGroupNotifications);
            _changeObserver.Register(this, _controlUnitAdapter.Id, _controlUnitNotifications);
        }

        public void UnregisterFromEvents()
        {
            // Removes every registration of this instance in one call, whichever ids they were
            // made under.
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// Collect the number of terminalmodules per type    
        /// </summary>
        /// <returns>Dictionary&lt;Name Of Module,Amount of Modules per Type&gt;</returns>
        private Dictionary<string, int> GetTerminalModuleCounts()
        {
            // Groups by the enum value and keys by its name; for example two modules of one type
            // and one of another give {"A": 2, "B": 1}.
            var monitoringDevices = _controlUnitAdapter.GetTerminalModules()
                                                       .GroupBy(tm => tm.TerminalModuleType)
                                                       .ToDictionary(g => g.Key.ToString(), g => g.Count());

            // The null-conditional chain yields null if the status, its consequence or the
            // dictionary is missing, and the option-board step is then skipped.
            var config = GetConfigurationStatus()?.ConfigurationConsequence?.PrimaryConsequenceDictionary;

            // the generator only detects TB30, but there are 3 TM30 possible (tb30's)
            if (config != null && config.TryGetValue(ConfigurationConsequenceList.OptionBoard, out object optionBoard))
            {
                // A non-string value becomes null under "as" and falls to default, adding nothing.
                switch (optionBoard as string)
                {
                    case TB30:
                        // Dictionary.Add requires the key to be absent; the option board is always
                        // counted as exactly one.
                        monitoringDevices.Add(TB30, 1);
                        break;
                    case TB30_3_Consequence:
                        monitoringDevices.Add(TB30_3, 1);
                        break;
                    default:
                        break;
                }
            }

            return monitoringDevices;
        }

        private IConfigurationStatus GetConfigurationStatus()
        {
            // The line module flagged as first on the control unit, or null if none is flagged; it
            // is passed to the context builder as is.
            var lineModuleContainer = _controlUnitAdapter.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            // The CNC software of the assigned CPU is handed to the context parameters as the
            // version value.
            var versionVfd = _projectAdapter.ControlElectronics.GetCncSoftware(_controlElectronicsGroup.GetAssignedCPUId());
            var axisIds = _controlUnitAdapter?.GetAxisPropertyContainers();

            // Synchronous status query with the control unit's order numbers, its context
            // parameters and the current UI culture; CancellationToken.None means it cannot be
            // cancelled from here.
            return _configurator.GetStatus(
                _controlUnitConfigFactory.GetOrderNumbers(_controlUnitAdapter.Id),
                _controlUnitConfigFactory.GetConfigContextParameters(
                    _controlUnitAdapter.GetSelectedControlUnitId(),
                    _controlElectronicsGroup.GetAssignedCPUOrderNumber(),
                    versionVfd,
                    lineModuleContainer,
                    axisIds),
                _sizerGlobalization.GetCurrentCulture(),
                CancellationToken.None);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // The notification set is not inspected; any matching change only signals that input
            // must be rebuilt via GetInputData.
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Explicit interface member that returns the runtime type through object.GetType.
        /// </summary>
        Type IChangeNotifiable.GetType() => GetType();
    }
}

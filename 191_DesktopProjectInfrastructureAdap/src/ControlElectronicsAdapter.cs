#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.CE.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlElectronics24V;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Axis.Infrastructure.Interfaces;
using Shared.CE.DomainModel;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.Interfaces.Providers;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using AxisType = Shared.Common.DomainModel.Commons.Enums.AxisType;

#endregion Using Directives

namespace Desktop.Project.Infrastructure.Adapter
{
    /// <summary>
    /// Each instance keeps its own adapter caches, so repeated lookups of the same id through one
    /// instance return the same adapter object for as long as the id stays in the cache.
    /// </summary>
    public sealed class ControlElectronicsAdapter : IControlElectronicsAdapter
    {
        #region Private Members

        /// <summary>
        /// Read-only view of the solution graph, taken from the service container once. Lookups
        /// made outside a command go through it, whereas writes use the graph handed to each
        /// command callback or InTransaction method. It is null when the container passed in is
        /// null.
        /// </summary>
        private readonly IReadOnlyGraph? _solutionGraph;
        private readonly IBackendServiceContainer _tstServices;
        private readonly IDBAdapterForControlElectronics _controlElectronicsDbAdapter;
        private readonly IControlUnitAssignmentHelper _controlUnitAssignmentHelper;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
        private readonly ISizerPlcConfiguration _plcConfiguration;
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;
        private readonly ITerminalModuleProvider _terminalModuleProvider;
        private readonly ICPUDataProvider _cpuDataProvider;
        private readonly IFeatureToggleState _featureToggleState;
        /// <summary>
        /// Cache of control electronics group adapters keyed by group id. It is not readonly
        /// because GetControlElectronicsGroups replaces it with a rebuilt dictionary holding only
        /// groups still in the graph.
        /// </summary>
        private Dictionary<string, IControlElectronicsGroup> _controlElectronics;
        /// <summary>
        /// Cache of control unit adapters keyed by device id. GetControlUnits() swaps in a rebuilt
        /// dictionary; every other lookup only adds to it on demand.
        /// </summary>
        private Dictionary<string, IControlUnitAdapter> _controlUnitAdapters;
        /// <summary>
        /// Cache of 24V adapters keyed by device id; entries are added on first request and never
        /// removed.
        /// </summary>
        private readonly Dictionary<string, IControlElectronics24V> _controlElectronics24Vs;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// All dependencies are stored as given; the three caches start empty and fill lazily as
        /// adapters are requested.
        /// </summary>
        public ControlElectronicsAdapter(
            IBackendServiceContainer tstServices,
            IDBAdapterForControlElectronics dbAdapter,
            IControlUnitAssignmentHelper controlUnitAssignmentHelper,
            IFunctionModuleContainerFactory functionModuleContainerFactory,
            ISizerPlcConfiguration plcConfiguration,
            IGraphChangeDispatcher graphChangeDispatcher,
            ITerminalModuleProvider terminalModuleProvider,
            ICPUDataProvider cpuDataProvider,
            IFeatureToggleState featureToggleState)
        {
            // The graph reference is read once here, so this instance keeps using that graph
            // object for all later lookups.
            _solutionGraph = tstServices?.Graph;
            _tstServices = tstServices;
            _controlElectronicsDbAdapter = dbAdapter;
            _controlUnitAssignmentHelper = controlUnitAssignmentHelper;
            _functionModuleContainerFactory = functionModuleContainerFactory;
            _plcConfiguration = plcConfiguration;
            _graphChangeDispatcher = graphChangeDispatcher;
            _terminalModuleProvider = terminalModuleProvider;
            _cpuDataProvider = cpuDataProvider;
            _featureToggleState = featureToggleState;
            _controlElectronics = new Dictionary<string, IControlElectronicsGroup>();
            _controlUnitAdapters = new Dictionary<string, IControlUnitAdapter>();
            _controlElectronics24Vs = new Dictionary<string, IControlElectronics24V>();
        }

        #endregion Constructor

        #region |Read Access|

        #region Control Unit

        #region GetControlUnitCountFromType

        /// <summary>
        /// Counts control unit devices that sit directly in the group with id parentId and whose
        /// adapter reports the requested type. Building each adapter also caches it. A parentId
        /// that matches no group gives 0.
        /// </summary>
        public int GetControlUnitCountFromType(string parentId, ControlUnitType controlUnitType)
        {
            var controlUnits = _solutionGraph.GetDevices()
                                             .Where(d => d.IsControlUnit() && d.GetGroup()?.Id == parentId);

            var count = 0;

            foreach (var controlUnit in controlUnits)
            {
                var cu = GetControlUnitByDevice(controlUnit);
                var currentControlUnitType = cu?.GetControlUnitType();

                // Devices whose adapter is missing or reports no type are not counted.
                if (currentControlUnitType.HasValue && currentControlUnitType.Value == controlUnitType)
                {
                    count++;
                }
            }

            return count;
        }

        #endregion GetControlUnitCountFromType

        #region GetControlUnits

        /// <summary>
        /// Returns adapters for every control unit device in the graph and rebuilds the cache so
        /// adapters of deleted devices are dropped. Adapters of devices already cached are reused,
        /// not recreated.
        /// </summary>
        public IEnumerable<IControlUnitAdapter> GetControlUnits()
        {
            IReadOnlyDevice[] devices = _solutionGraph.GetDevices()
                                                      .Where(d => d.IsControlUnit())
                                                      .ToArray();

            // With no control units left, the cache is emptied instead of rebuilt.
            if (devices.Length == 0)
            {
                _controlUnitAdapters.Clear();
                return Array.Empty<IControlUnitAdapter>();
            }

            Dictionary<string, IControlUnitAdapter> tmpCu = new();

            foreach (var device in devices)
            {
                if (!_controlUnitAdapters.TryGetValue(device.Id, out IControlUnitAdapter? adapter))
                {
                    // CreateControlUnitAdapter also stores the new adapter in the current cache,
                    // which is replaced by tmpCu right after the loop.
                    adapter = CreateControlUnitAdapter(device);
                }

                tmpCu[device.Id] = adapter;
            }

            // Example: the cache holds A and B, and the graph now has B and C. tmpCu gets the
            // cached B and a new C, and A is dropped along with the old dictionary.
            _controlUnitAdapters = tmpCu;

            return _controlUnitAdapters.Values;
        }

        #endregion GetControlUnits

        #region GetControlUnits

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated, and each enumeration looks
        /// the group up again. Unlike the parameterless overload, it only adds to the cache and
        /// never removes stale adapters.
        /// </summary>
        public IEnumerable<IControlUnitAdapter> GetControlUnits(string parentId)
        {
            var parentGroup = _solutionGraph.GetGroup(parentId);

            // An unknown group yields an empty sequence instead of throwing.
            if (parentGroup == null)
            {
                // return empty
                yield break;
            }

            var devices = parentGroup.GetDevices().Where(d => d.IsControlUnit());

            foreach (var device in devices)
            {
                if (!_controlUnitAdapters.TryGetValue(device.Id, out IControlUnitAdapter? adapter))
                {
                    adapter = CreateControlUnitAdapter(device);
                    _controlUnitAdapters[device.Id] = adapter;
                }

                yield return adapter;
            }
        }

        #endregion GetControlUnits

        /// <summary>
        /// Walks the project tree depth first from parentGroup and collects control units in the
        /// order their control electronics groups appear. Plain groups and multi-axis groups are
        /// descended into. Control electronics groups contribute their control unit devices. Any
        /// other extensible group is skipped together with its children.
        /// </summary>
        private List<IControlUnitAdapter> GetControlUnitsInGroup(IReadOnlyGroup parentGroup)
        {
            List<IControlUnitAdapter> result = new();

            if (parentGroup == null)
            {
                return result;
            }

            var childGroups = _tstServices.ProjectTree.ListChildren(parentGroup).OfType<IProjectTreeGroup>();

            foreach (var childGroup in childGroups)
            {
                IProjectTreeExtensibleGroup? extGroup = childGroup as IProjectTreeExtensibleGroup;

                if (extGroup is null || extGroup.ExtensibleGroup.Type is MultiAxisGroupType)
                {
                    result.AddRange(GetControlUnitsInGroup(childGroup.Group));
                    continue;
                }

                var childExtGroup = extGroup.ExtensibleGroup;

                if (childExtGroup.Type == ControlElectronicsGroupType.GetInstance())
                {
                    // Only devices of the control unit device type are taken; any other device in
                    // the control electronics group is ignored.
                    foreach (var device in ((IReadOnlyGroup)childExtGroup).GetDevices().Cast<IReadOnlyDevice>()
                                                                          .Where(cu => cu.DeviceType.Equals(ControlUnitDeviceType.GetInstance())))
                    {
                        if (!_controlUnitAdapters.TryGetValue(device.Id, out IControlUnitAdapter? adapter))
                        {
                            adapter = CreateControlUnitAdapter(device);
                            _controlUnitAdapters[device.Id] = adapter;
                        }

                        result.Add(adapter);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Starts the tree walk at the project root; with no graph the root is null and an empty
        /// list comes back.
        /// </summary>
        public IEnumerable<IControlUnitAdapter> GetControlUnitsInTreeOrder()
        {
            var rootGroup = _solutionGraph?.GetProject();
            return GetControlUnitsInGroup(rootGroup);
        }

        #endregion Control Unit

        #region Control Electronics

        #region GetControlElectronicsGroups

        /// <summary>
        /// Same rebuild pattern as GetControlUnits(): every control electronics group in the graph
        /// gets an adapter, cached ones are reused, and adapters of removed groups drop out of the
        /// cache.
        /// </summary>
        public IEnumerable<IControlElectronicsGroup> GetControlElectronicsGroups()
        {
            var groups = new List<IReadOnlyExtensibleGroup>();
            groups.AddRange(_solutionGraph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()));
            IEnumerable<IReadOnlyExtensibleGroup> ceGroups = [.. groups];

            // With no groups in the graph, the cache is cleared and an empty array returned.
            if (!ceGroups.Any())
            {
                _controlElectronics.Clear();
                return Array.Empty<IControlElectronicsGroup>();
            }

            Dictionary<string, IControlElectronicsGroup> tmpCE = new();

            foreach (var ceGroup in ceGroups)
            {
                if (!_controlElectronics.TryGetValue(ceGroup.Id, out IControlElectronicsGroup? adapter))
                {
                    // The new adapter is also added to the dictionary about to be replaced; only
                    // tmpCE survives the loop.
                    adapter = CreateControlElectronicsGroupAdapter(ceGroup);
                }

                tmpCE[ceGroup.Id] = adapter;
            }

            _controlElectronics = tmpCE;

            return _controlElectronics.Values;
        }

        #endregion GetControlElectronicsGroups

        #region CreateControlElectronics

        /// <summary>
        /// Creates a new control electronics group beneath groupId, with one control unit device
        /// inside it, in a single command, and returns the new device id. An empty id throws. An id
        /// that names no group leaves the graph unchanged and returns null.
        /// </summary>
        public string CreateControlElectronics(string groupId)
        {
            if (string.IsNullOrEmpty(groupId))
            {
                throw new ArgumentNullException("groupId");
            }

            string? deviceId = null;
            // The parent group is resolved in the read graph before the command runs; the callback
            // turns it into a writer on the command's graph.
            var readOnlyGroup = _solutionGraph.GetGroup(groupId);

            SizerCommand command = new("ID_CreateControlElectronics", graph =>
            {
                var group = graph.GetWriter(readOnlyGroup);
                if (readOnlyGroup == null)
                {
                    return;
                }

                var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
                var ceGroup = new ControlElectronicsGroupFactory(_tstServices.NameService, versionInfo).CreateGroup(group);
                // This factory is built without any CPU order number, CNC software, series or
                // module limits, unlike CreateControlUnitInTransaction, which passes the assigned
                // CPU's values.
                deviceId = new ControlUnitDeviceFactory(_tstServices.NameService, versionInfo, _controlUnitAssignmentHelper, _featureToggleState)
                               .CreateDevice(ceGroup, "ID_ControlUnit").Id;
            });
            command.Execute();

            // deviceId is read after Execute returns; it stays null if the callback returned
            // before device creation.
            return deviceId;
        }

        #endregion CreateControlElectronics

        #region GetControlElectronics

        /// <summary>
        /// Returns the cached adapter for the group id, creating and caching one when the graph has
        /// an extensible group with that id. When neither exists the result is null. Empty ids
        /// throw.
        /// </summary>
        public IControlElectronicsGroup GetControlElectronics(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            var ceGroup = _solutionGraph.GetExtensibleGroup(id);

            if (!_controlElectronics.TryGetValue(id, out IControlElectronicsGroup? controlElectronicsGroupAdapter) && ceGroup != null)
            {
                controlElectronicsGroupAdapter = CreateControlElectronicsGroupAdapter(ceGroup);
                _controlElectronics[id] = controlElectronicsGroupAdapter;
            }

            return controlElectronicsGroupAdapter;
        }

        /// <summary>
        /// Builds the adapter and adds it to the current cache. Add throws if the id is already
        /// present, so callers reach this only after a failed cache lookup.
        /// </summary>
        private ControlElectronicsGroupAdapter CreateControlElectronicsGroupAdapter(IReadOnlyExtensibleGroup ceGroup)
        {
            ControlElectronicsGroupAdapter ceAdapter = new(ceGroup, _tstServices, _cpuDataProvider, _featureToggleState);
            _controlElectronics.Add(ceGroup.Id, ceAdapter);
            return ceAdapter;
        }

        #endregion GetControlElectronics

        #region CreateControlUnit

        /// <summary>
        /// Runs CreateControlUnitInTransaction inside its own command and returns the id of the new
        /// control unit device.
        /// </summary>
        public string CreateControlUnit(string controlElectronicsId)
        {
            string? deviceId = null;

            SizerCommand command = new("ID_AddControlUnit", graph =>
            {
                deviceId = CreateControlUnitInTransaction(graph, controlElectronicsId);
            });
            command.Execute();

            return deviceId;
        }

        /// <summary>
        /// Adds a control unit to an existing control electronics group on the caller's graph. The
        /// unit is created with the limits of the CPU assigned to the group. With no CPU assigned,
        /// the order number and CNC software stay empty and every limit stays 0. A
        /// ControlUnitCreated change is dispatched after creation.
        /// </summary>
        public string CreateControlUnitInTransaction(IGraph graph, string controlElectronicsId)
        {
            ArgumentNullException.ThrowIfNull(graph);
            ArgumentException.ThrowIfNullOrEmpty(controlElectronicsId);

            var ceGroup = _solutionGraph.GetExtensibleGroup(controlElectronicsId);
            // The assigned CPU id is the motion control device id that AssignCPUInTransaction
            // received, so it can be passed straight to GetCentralProcessingUnitData.
            string cpuId = GetControlElectronics(controlElectronicsId).GetAssignedCPUId();

            string cpuOrderNumber = string.Empty;
            string cncSoftware = string.Empty;
            int seriesId = 0;
            int maxCU3x0 = 0;
            int maxNxModules = 0;
            int maxNx15 = 0;
            int maxNx10 = 0;

            // An assigned CPU with no matching database record also leaves every value at its
            // empty or zero default.
            if (!string.IsNullOrEmpty(cpuId))
            {
                CentralProcessingUnitData? cpuData = GetCentralProcessingUnitData(cpuId);
                cpuOrderNumber = cpuData?.OrderNumber ?? string.Empty;
                seriesId = cpuData?.SeriesId ?? 0;
                maxCU3x0 = cpuData?.MaxCU3x0 ?? 0;
                maxNxModules = cpuData?.MaxNxModules ?? 0;
                maxNx15 = cpuData?.MaxNx15 ?? 0;
                maxNx10 = cpuData?.MaxNx10 ?? 0;
                cncSoftware = cpuData?.CncSoftware ?? string.Empty;
            }

            // The group found in the read graph is turned into a writer on the transaction graph
            // passed in.
            var ceGroupWriter = graph.GetWriter(ceGroup);
            var versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);

            IDevice device = new ControlUnitDeviceFactory(_tstServices.NameService,
                                                          versionInfo,
                                                          _controlUnitAssignmentHelper,
                                                          cpuOrderNumber,
                                                          cncSoftware,
                                                          seriesId,
                                                          maxCU3x0,
                                                          maxNxModules,
                                                          maxNx15,
                                                          maxNx10,
                                                          _featureToggleState).CreateDevice(ceGroupWriter, "ID_ControlUnit");

            _graphChangeDispatcher.Dispatch(new ControlUnitCreated(graph, device));

            return device.Id;
        }

        #endregion CreateControlUnit

        #endregion Control Electronics

        #region GetDefaultControlUnitDataByGeneration

        /// <summary>
        /// Direct pass-through to the database adapter; null when the database holds no entry for
        /// that generation.
        /// </summary>
        public ControlUnitData? GetDefaultControlUnitDataByGeneration(ControlUnitGeneration generation)
        {
            return _controlElectronicsDbAdapter.GetControlUnitDataByGeneration(generation);
        }

        #endregion GetDefaultControlUnitDataByGeneration

        #region GetAvailableControlUnits

        /// <summary>
        /// Yields the database default control unit first and then, when the CU3203 feature toggle
        /// is on, the Gen3 entry. Missing entries are skipped. Because this is an iterator, the
        /// database is queried only when the result is enumerated.
        /// </summary>
        public IEnumerable<ControlUnitData> GetAvailableControlUnits()
        {
            ControlUnitData? defaultResult = _controlElectronicsDbAdapter.GetDefaultControlUnit();
            if (defaultResult is not null)
            {
                yield return defaultResult;
            }

            if (_featureToggleState.EnableCU3203)
            {
                ControlUnitData? cu3x03controlUnit = _controlElectronicsDbAdapter.GetControlUnitDataByGeneration(ControlUnitGeneration.Gen3);
                if (cu3x03controlUnit is not null)
                {
                    yield return cu3x03controlUnit;
                }
            }
        }

        #endregion GetAvailableControlUnits

        #region GetAvailableControlUnits

        /// <summary>
        /// Lists the control units available for the series of the CPU found through cpuId, which
        /// is treated as a motion control device id. An id with no CPU data gives an empty array.
        /// </summary>
        public IEnumerable<ControlUnitData> GetAvailableControlUnits(string cpuId)
        {
            var cpuData = GetCentralProcessingUnitData(cpuId);
            if (cpuData == null)
            {
                return Array.Empty<ControlUnitData>();
            }

            return _controlElectronicsDbAdapter?.GetAvailableControlUnits(cpuData.SeriesId);
        }

        #endregion GetAvailableControlUnits

        #region GetDefaultControlUnitData

        /// <summary>
        /// The default control unit for a motion control is the entry with add order 0; an empty id
        /// gives the database default unit.
        /// </summary>
        public ControlUnitData? GetDefaultControlUnitData(string motionControlId) => GetControlUnitDataOrDefault(motionControlId, 0);

        public ControlUnitData? GetControlUnitDataOrDefault(string motionControlId, int addOrder) => GetControlUnitDataByCpuOrDefault(motionControlId, addOrder);

        /// <summary>
        /// Looks up the CPU by order number and CNC software, then the control unit for that CPU
        /// series and addOrder. Each failure falls back to GetDefaultControlUnit: an empty id, no
        /// CPU record, or no unit for that series and order.
        /// </summary>
        private ControlUnitData? GetControlUnitDataByCpuOrDefault(string motionControlId, int addOrder)
        {
            if (!string.IsNullOrEmpty(motionControlId))
            {
                // Both keys come from the PLC configuration of the motion control device and are
                // empty when the device is missing.
                string cpuOrderNumber = GetCpuOrderNumber(motionControlId);
                string cncSoftware = GetCncSoftware(motionControlId);

                CentralProcessingUnitData? cpuData = _controlElectronicsDbAdapter?.GetCentralProcessingUnitData(cpuOrderNumber, cncSoftware);
                ControlUnitData? controlUnitData = null;
                if (cpuData != null)
                {
                    controlUnitData = _controlElectronicsDbAdapter?.GetControlUnitDataByCpu(cpuData.SeriesId, addOrder);
                }

                if (controlUnitData != null)
                {
                    return controlUnitData;
                }
            }

            // default value
            return _controlElectronicsDbAdapter?.GetDefaultControlUnit();
        }

        #endregion GetDefaultControlUnitData

        #region GetCpuOrderNumber

        /// <summary>
        /// Reads the controller order number that the PLC configuration derives for the motion
        /// control device and passes it through RemoveHyphens. Empty or whitespace ids, and ids
        /// with no device, give an empty string.
        /// </summary>
        public string GetCpuOrderNumber(string motionControlId)
        {
            if (string.IsNullOrWhiteSpace(motionControlId))
            {
                return string.Empty;
            }

            var motionControl = _solutionGraph.GetDevice(motionControlId);
            if (motionControl == null)
            {
                return string.Empty;
            }

            return _plcConfiguration.GetConsequence<string>(motionControl, ConfigResult.ControllerMlfb).RemoveHyphens();
        }

        #endregion GetCpuOrderNumber

        #region GetCncSoftware

        /// <summary>
        /// Same lookup as GetCpuOrderNumber, but for the CNC software result. Callers that pass
        /// motionControl?.MotionControlID without a motion control get an empty string here.
        /// </summary>
        public string GetCncSoftware(string motionControlId)
        {
            if (string.IsNullOrWhiteSpace(motionControlId))
            {
                return string.Empty;
            }

            var motionControl = _solutionGraph.GetDevice(motionControlId);
            if (motionControl == null)
            {
                return string.Empty;
            }

            return _plcConfiguration.GetConsequence<string>(motionControl, ConfigResult.CncSoftware).RemoveHyphens();
        }

        #endregion GetCncSoftware

        #region GetControllerOrderNumber

        /// <summary>
        /// Unlike GetCpuOrderNumber, which returns the configuration string, this returns the order
        /// number stored in the database CPU record. It is empty when no record matches.
        /// </summary>
        public string GetControllerOrderNumber(string motionControlId)
        {
            if (string.IsNullOrEmpty(motionControlId))
            {
                return string.Empty;
            }

            CentralProcessingUnitData? cpuData = GetCentralProcessingUnitData(motionControlId);

            if (cpuData is null)
            {
                return string.Empty;
            }

            return cpuData.OrderNumber ?? string.Empty;
        }

        #endregion GetControllerOrderNumber

        #region GetCentralProcessingUnitData

        /// <summary>
        /// Finds the CPU record for a motion control device by the order number and CNC software
        /// from its PLC configuration. Returns null for an empty id. With a missing device both
        /// keys are empty, and the result is whatever the database adapter returns for them.
        /// </summary>
        public CentralProcessingUnitData? GetCentralProcessingUnitData(string motionControlId)
        {
            if (string.IsNullOrEmpty(motionControlId))
            {
                return null;
            }

            string cpuOrderNumber = GetCpuOrderNumber(motionControlId);
            string cncSoftware = GetCncSoftware(motionControlId);

            CentralProcessingUnitData? cpuData = _controlElectronicsDbAdapter?.GetCentralProcessingUnitData(cpuOrderNumber, cncSoftware);
            return cpuData;
        }

        #endregion GetCentralProcessingUnitData

        #region GetMaxNxModules

        /// <summary>
        /// Null when no CPU record is found for the id; the same holds for the three limit getters
        /// below.
        /// </summary>
        public int? GetMaxNxModules(string cpuId)
        {
            return GetCentralProcessingUnitData(cpuId)?.MaxNxModules;
        }

        #endregion GetMaxNxModules

        #region GetMaxNx15Modules

        public int? GetMaxNx15Modules(string cpuId)
        {
            return GetCentralProcessingUnitData(cpuId)?.MaxNx15;
        }

        #endregion GetMaxNx15Modules

        #region GetMaxNx10Modules

        public int? GetMaxNx10Modules(string cpuId)
        {
            return GetCentralProcessingUnitData(cpuId)?.MaxNx10;
        }

        #endregion GetMaxNx10Modules

        #region GetMaxCU3x0

        public int? GetMaxCU3x0(string cpuId)
        {
            return GetCentralProcessingUnitData(cpuId)?.MaxCU3x0;
        }

        #endregion GetMaxCU3x0

        #region GetControlUnit

        /// <summary>
        /// Null for an empty id. Otherwise the device lookup result goes to GetControlUnitByDevice,
        /// which returns null when no device was found.
        /// </summary>
        public IControlUnitAdapter? GetControlUnit(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            var device = _solutionGraph.GetDevice(id);
            return GetControlUnitByDevice(device);
        }

        /// <summary>
        /// Returns the cached adapter for the device, or creates and caches one. The device type is
        /// not checked here.
        /// </summary>
        public IControlUnitAdapter? GetControlUnitByDevice(IReadOnlyDevice device)
        {
            if (device == null)
            {
                return null;
            }

            if (!_controlUnitAdapters.TryGetValue(device.Id, out IControlUnitAdapter? adapter))
            {
                adapter = CreateControlUnitAdapter(device);
                _controlUnitAdapters[device.Id] = adapter;
            }

            return adapter;
        }

        /// <summary>
        /// The control unit adapter is bound to the adapter of the device's parent group, which
        /// GetControlElectronics creates and caches first when needed.
        /// </summary>
        private IControlUnitAdapter? CreateControlUnitAdapter(IReadOnlyDevice device)
        {
            IControlElectronicsGroup ceAdapter = GetControlElectronics(device.GetGroup().Id);
            IControlUnitAdapter cuAdapter = new ControlUnitAdapter(device, _tstServices,
                                                                    _controlElectronicsDbAdapter,
                                                                    ceAdapter,
                                                                    _controlUnitAssignmentHelper,
                                                                    _functionModuleContainerFactory,
                                                                    _graphChangeDispatcher,
                                                                    _terminalModuleProvider,
                                                                    _featureToggleState);
            // Add throws on a duplicate id; every caller first checks the cache.
            _controlUnitAdapters.Add(device.Id, cuAdapter);
            return cuAdapter;
        }

        #endregion GetControlUnit

        #region GetControlElectronics24V

        /// <summary>
        /// Returns the cached 24V adapter, or wraps the graph device on the first request for that
        /// id.
        /// </summary>
        public IControlElectronics24V GetControlElectronics24V(string deviceId)
        {
            if (!_controlElectronics24Vs.TryGetValue(deviceId, out IControlElectronics24V? adapter))
            {
                var device = _solutionGraph.GetDevice(deviceId);
                return CreateControlElectronics24VAdapter(device);
            }

            return adapter;
        }

        #region GetCe24VByControlUnit

        /// <summary>
        /// Follows the chain control unit, parent control electronics group, the group's 24V device
        /// id, 24V adapter. Returns null when the unit has no parent id or the group names no 24V
        /// device.
        /// </summary>
        public IControlElectronics24V? GetCe24VByControlUnit(string controlUnitId)
        {
            string? ceId = GetControlUnit(controlUnitId)?.ParentId;

            if (string.IsNullOrEmpty(ceId))
            {
                return null;
            }

            string? deviceId = GetControlElectronics(ceId)?.Ce24VDeviceId;

            if (string.IsNullOrEmpty(deviceId))
            {
                return null;
            }

            return GetControlElectronics24V(deviceId);
        }

        #endregion GetCe24VByControlUnit

        private IControlElectronics24V CreateControlElectronics24VAdapter(IReadOnlyDevice device)
        {
            IControlElectronics24V adapter = new CE.PlugIn.Types.ControlElectronics24V.ControlElectronics24V(device);
            _controlElectronics24Vs.Add(device.Id, adapter);
            return adapter;
        }

        #endregion GetControlElectronics24V

        #endregion |Read Access|

        #region |Write Access|

        #region AssignCpu

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       AssignCpuWithConfig
        //! \date        05/Oct/2025 (V17.0)
        //!
        //! \return      void
        //!
        //! \param       controlElectronicsId:  Id of the controlElectronicsGroup
        //!              motionControl:         motionControl with CPU Info
        //!              axisIds:               axisIds
        //!              config:                config to use for updating the CPU Order on Configuration Object
        //-------------------------------------------------------------------------------------------------------------------
        public void AssignCpuWithConfig(string controlElectronicsId, MotionControlInfo motionControl, IEnumerable<string> axisIds, IConfiguration config)
        {
            // Unlike AssignCpu, a config is required here; it is handed down to the control unit
            // update in AssignCpuToMotionControlInTransaction.
            ArgumentNullException.ThrowIfNull(config);

            AssignCpuInternal(controlElectronicsId, motionControl, axisIds, config);
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       AssignCpu
        //! \date        05/Oct/2025 (V17.0)
        //!
        //! \return      void
        //!
        //! \param       controlElectronicsId:  Id of the controlElectronicsGroup
        //!              motionControl:         motion control with CPU Info
        //!              axisIds:               axisIds
        //-------------------------------------------------------------------------------------------------------------------
        public void AssignCpu(string controlElectronicsId, MotionControlInfo motionControl, IEnumerable<string> axisIds)
        {
            // Same as AssignCpuWithConfig without a configuration object, so the control unit
            // update receives null.
            AssignCpuInternal(controlElectronicsId, motionControl, axisIds, null);
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       AssignCpuInternal
        //! \date        05/Oct/2025 (V17.0)
        //!
        //! \return      void
        //!
        //! \param       controlElectronicsId:  Id of the controlElectronicsGroup
        //!              motionControl:         motion control with CPU Info
        //!              axisIds:               axisIds
        //!              config:                Optional config to use for CPU Tech Pack update of Configuration Object
        //-------------------------------------------------------------------------------------------------------------------
        private void AssignCpuInternal(string controlElectronicsId, MotionControlInfo motionControl, IEnumerable<string> axisIds, IConfiguration? config)
        {
            // Axis groups and the control electronics adapter are resolved from the read graph
            // before the command starts, so the callback only writes. Inside one command the CPU
            // is assigned and the control units are updated first. All given axes are then put on
            // the controller's network, which is rebuilt because no existing network id is passed.
            if (string.IsNullOrEmpty(controlElectronicsId))
            {
                throw new ArgumentNullException("controlElectronicsId");
            }

            ArgumentNullException.ThrowIfNull(motionControl);
            ArgumentNullException.ThrowIfNull(axisIds);

            List<IReadOnlyExtensibleGroup> axesToAdd = new();

            foreach (var id in axisIds)
            {
                axesToAdd.Add(_solutionGraph.GetExtensibleGroup(id));
            }

            var controlElectronicsGroup = GetControlElectronics(controlElectronicsId);

            SizerCommand.CreateAndExecute("ID_Command_SetControlElectronicsAssignedCPU", graph =>
            {
                AssignCpuToMotionControlInTransaction(graph, controlElectronicsGroup, motionControl, shouldUpdateControlUnits: true, config: config);
                ConnectAllAxesToNetworkInTransaction(graph, axesToAdd, motionControl, existingNetworkId: string.Empty);
            });
        }

        #endregion AssignCpu

        #region AssignPropertyContainer

        /// <summary>
        /// Attaches property containers to a control unit and updates its articles in one command.
        /// motionControl may be null; in that case the containers are only attached to the unit and
        /// no network is touched.
        /// </summary>
        public void AssignPropertyContainerWithUpdateArticles(
           string controlUnitId,
           IEnumerable<UpdatedDeviceArticles> updatedArticles,
           ControlUnitData? cuData,
           MotionControlInfo? motionControl,
           IEnumerable<PropertyContainer> properties)
        {
            SizerCommand.CreateAndExecute("ID_Command_SetControlUnitAssignedAxes", graph =>
            {
                ConnectPropertyContainersInTransaction(graph, controlUnitId, motionControl, properties);
                UpdateControlUnitArticlesInTransaction(graph, controlUnitId, updatedArticles, cuData, motionControl);
            });
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       UpdateArticles
        //! \date        08/Oct/2025 (V17.0)
        //!
        //! \return      void
        //!
        //! \param       controlUnitId:       Id of the ControlUnit
        //!              updatedArticles:     List of DeviceArticles that were created
        //!              cuData:              CU Data for updating the Modules
        //!              motionControl:       Motion Control info
        //-------------------------------------------------------------------------------------------------------------------
        public void UpdateArticles(string controlUnitId, IEnumerable<UpdatedDeviceArticles> updatedArticles, ControlUnitData cuData, MotionControlInfo motionControl)
        {
            // Updates only the articles of a control unit, without changing its item assignments.
            SizerCommand.CreateAndExecute("ID_Command_SetControlUnitAssignedAxes", graph =>
            {
                UpdateControlUnitArticlesInTransaction(graph, controlUnitId, updatedArticles, cuData, motionControl);
            });
        }

        /// <summary>
        /// Moves items from one control unit to another and refreshes both units' articles in a
        /// single command. Both adapters receive the same item ids, target id and supported axis
        /// types. The updated articles are split by DeviceId, so each unit gets only its own.
        /// </summary>
        public void ReassignPropertyContainerWithUpdateArticles(
       string sourceCuId,
       string targetCuId,
       IEnumerable<UpdatedDeviceArticles> updatedArticles,
       ControlUnitData? cuData,
       MotionControlInfo? motionControl,
       IEnumerable<string> itemIds,
       IEnumerable<AxisType> supportedAxisTypes)
        {
            SizerCommand.CreateAndExecute("ID_Command_SetControlUnitAssignedAxes", graph =>
            {
                // CNC software of the motion control, or empty when none is given.
                var cncSoftware = GetCncSoftware(motionControl?.MotionControlID);
                GetControlUnit(sourceCuId).ReassignItemsInTransaction(graph, itemIds, targetCuId, supportedAxisTypes.ToArray(), cncSoftware);
                GetControlUnit(targetCuId).ReassignItemsInTransaction(graph, itemIds, targetCuId, supportedAxisTypes.ToArray(), cncSoftware);
                UpdateControlUnitArticlesInTransaction(graph, sourceCuId, updatedArticles.Where(x => x.DeviceId == sourceCuId), cuData, motionControl);
                UpdateControlUnitArticlesInTransaction(graph, targetCuId, updatedArticles.Where(x => x.DeviceId == targetCuId), cuData, motionControl);
            });
        }

        /// <summary>
        /// Removes items from a control unit, taking axis items off the controller network, then
        /// updates the unit's articles, all in one command.
        /// </summary>
        public void UnAssignPropertyContainerWithUpdateArticles(
            string controlUnitId,
            IEnumerable<UpdatedDeviceArticles> updatedArticles,
            ControlUnitData cuData,
            MotionControlInfo motionControl,
            IEnumerable<string> itemIds)
        {
            SizerCommand.CreateAndExecute("ID_Command_SetControlUnitAssignedAxes", graph =>
            {
                UnassignPropertyContainerInTransaction(graph, controlUnitId, itemIds);
                UpdateControlUnitArticlesInTransaction(graph, controlUnitId, updatedArticles, cuData, motionControl);
            });
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       UpdateControlUnitArticlesInTransaction
        //! \date        08/Oct/2025 (V17.0)
        //!
        //! \return      void
        //!
        //! \param       graph:               Graph
        //!              controlUnitId:       Id of the ControlUnit
        //!              updatedArticles:     List of DeviceArticles that were created
        //!              cuData:              CU Data for updating the Modules
        //!              motionControl:       Motion Control info
        //-------------------------------------------------------------------------------------------------------------------
        public void UpdateControlUnitArticlesInTransaction(IGraph graph, string controlUnitId, IEnumerable<UpdatedDeviceArticles> updatedArticles, ControlUnitData cuData, MotionControlInfo motionControl)
        {
            // A missing control unit makes this a no-op. The CNC software is resolved before that
            // check and is empty without a motion control.
            var controlUnit = GetControlUnit(controlUnitId);
            var cncSoftware = GetCncSoftware(motionControl?.MotionControlID);

            if (controlUnit is null)
            {
                return;
            }

            controlUnit.SetUpdatedArticlesInTransaction(graph, cuData, updatedArticles, cncSoftware);
        }

        /// <summary>
        /// Attaches the containers to the control unit, and to the controller network when the
        /// motion control has an id. It then dispatches ControlUnitGenerationChanged with the item
        /// id of every container, in enumeration order.
        /// </summary>
        public void AssignPropertyContainer(string controlUnitId, MotionControlInfo motionControl, IEnumerable<PropertyContainer> properties)
        {
            if (string.IsNullOrEmpty(controlUnitId))
            {
                throw new ArgumentNullException("controlUnitId");
            }

            ArgumentNullException.ThrowIfNull(motionControl);
            ArgumentNullException.ThrowIfNull(properties);

            SizerCommand.CreateAndExecute("ID_Command_SetControlUnitAssignedAxes", graph =>
            {
                ConnectPropertyContainersInTransaction(graph, controlUnitId, motionControl, properties);

                List<string> itemIds = new();
                foreach (var container in properties)
                {
                    itemIds.Add(container.ItemId);
                }

                _graphChangeDispatcher.Dispatch(new ControlUnitGenerationChanged(graph, itemIds));
            });
        }

        /// <summary>
        /// Variant for callers already inside a transaction: it writes to the given graph directly
        /// and dispatches nothing. A null motion control attaches the containers to the unit only.
        /// </summary>
        public void AssignPropertyContainerInRule(IGraph graph, string controlUnitId, MotionControlInfo? motionControl, IEnumerable<PropertyContainer> properties)
        {
            if (string.IsNullOrEmpty(controlUnitId))
            {
                throw new ArgumentNullException("controlUnitId");
            }

            ArgumentNullException.ThrowIfNull(properties);

            ConnectPropertyContainersInTransaction(graph, controlUnitId, motionControl, properties);
        }

        /// <summary>
        /// The network id is looked up in the read graph before anything is written. It is null
        /// when the controller has no network yet; ConnectAllAxesToNetworkInTransaction treats null
        /// like an empty id and builds a new network.
        /// </summary>
        private void ConnectPropertyContainersInTransaction(IGraph graph, string controlUnitId, MotionControlInfo? motionControl, IEnumerable<PropertyContainer> properties)
        {
            // Assign without network if the motionControl is not set
            bool hasMotionControl = !string.IsNullOrEmpty(motionControl?.MotionControlID);
            string existingNetworkId = hasMotionControl ? GetExistingNetworkIdByMotionControl(motionControl!) : string.Empty;

            // Attaching to the control unit comes first and throws InvalidOperationException when
            // the unit is missing, so no network change follows in that case.
            ConnectPropertyContainersToControlUnitInTransaction(graph, properties, controlUnitId);

            if (hasMotionControl)
            {
                ConnectPropertyContainersToNetworkInTransaction(graph, properties, motionControl!, existingNetworkId);
            }
        }

        #endregion AssignPropertyContainer

        #region GetSupportedAxisTypes

        /// <summary>
        /// For a multi-axis group, the result comes from the control unit the axis is logically
        /// connected to; for any other axis, it is the controller's list. An empty id, an unknown
        /// group or an unconnected multi-axis give an empty sequence.
        /// </summary>
        public IEnumerable<AxisType> GetSupportedAxisTypes(string axisId, MotionControlInfo? motionControl)
        {
            if (string.IsNullOrEmpty(axisId))
            {
                return Array.Empty<AxisType>();
            }

            var axisExtGroup = _solutionGraph.GetExtensibleGroup(axisId);

            if (axisExtGroup is null)
            {
                return Array.Empty<AxisType>();
            }

            if (axisExtGroup.IsMultiAxis())
            {
                var assignedCuId = GetAssignedControlUnitIdForAxis(axisExtGroup);
                return GetSupportedAxisTypesForCU(assignedCuId, motionControl);
            }

            return GetSupportedAxisTypesForMotionControl(motionControl);
        }

        /// <summary>
        /// The control unit receives the controller's supported types and the CNC software and
        /// computes its own list from them; a missing unit gives an empty array.
        /// </summary>
        public IEnumerable<AxisType> GetSupportedAxisTypesForCU(string cuId, MotionControlInfo? motionControl)
        {
            if (string.IsNullOrEmpty(cuId))
            {
                return Array.Empty<AxisType>();
            }

            var controlUnit = GetControlUnit(cuId);
            var cncSoftware = GetCncSoftware(motionControl?.MotionControlID);

            return controlUnit?.GetSupportedAxisTypes(GetSupportedAxisTypesForMotionControl(motionControl), cncSoftware)
                                      ?? Array.Empty<AxisType>();
        }

        /// <summary>
        /// Maps the controller's axis types onto the local AxisType enum through their text. Values
        /// with no local counterpart are dropped, and an unknown controller id gives an empty list.
        /// </summary>
        public IEnumerable<AxisType> GetSupportedAxisTypesForMotionControl(MotionControlInfo? motionControl)
        {
            // Return an empty list if motionControl is null, this case can happen in Projects without CPU order number or with an invalide one.
            if (motionControl is null)
            {
                return new List<AxisType>();
            }

            List<AxisType> axisTypes = new();

            List<Cyravex.Plugin.MotionControl.AxisType> axisTypesOfCtrl = new();

            var controller = _tstServices.MotionControl.GetControllers().FirstOrDefault(c => c.Id == motionControl.MotionControlID);
            if (controller != null)
            {
                axisTypesOfCtrl = _tstServices.MotionControl.GetSupportedAxisTypes(controller).ToList();
            }

            foreach (var item in axisTypesOfCtrl)
            {
                // A value whose text parses to no local member is skipped rather than causing an
                // error.
                if (Enum.TryParse(item.ToString(), out AxisType axisType))
                {
                    axisTypes.Add(axisType);
                }
            }

            return axisTypes;
        }

        # endregion GetSupportedAxisTypes

        #region AddAxisToMotionControl

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       AddAxisToMotionControl
        //! \date        09/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \param       axisId:  Id of the axis
        //!              motionControl: motion control with CPU Info
        //-------------------------------------------------------------------------------------------------------------------
        public void AddAxisToMotionControl(string axisId, MotionControlInfo motionControl)
        {
            // The network id is looked up before the command. With none found, the axis gets a new
            // network that also holds the controller.
            var existingNetworkId = GetExistingNetworkIdByMotionControl(motionControl);
            var networkType = new MotionControlNetworkType();

            var axis2Add = _solutionGraph.GetExtensibleGroup(axisId);

            SizerCommand command = new("ID_Command_AddAxisToMotionControl", graphAccessor =>
            {
                AddAxisToMotionControlNetworkInTransaction(graphAccessor, axis2Add, existingNetworkId, motionControl, networkType);
            });
            command.Execute();
        }

        #endregion AddAxisToMotionControl

        #region RemoveAxisFromMotionControl

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       RemoveAxisFromMotionControl
        //! \date        09/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \param       axisId:  Id of the axis
        //-------------------------------------------------------------------------------------------------------------------
        public void RemoveAxisFromMotionControl(string axisId)
        {
            // Disconnects the axis from its motion control network in a command; the network is
            // removed when no axis remains on it.
            SizerCommand command = new("ID_Command_RemoveAxisFromMotionControl", graphAccessor =>
            {
                RemoveAxisFromMotionControlNetworkInTransaction(graphAccessor, axisId);
            });
            command.Execute();
        }

        #endregion RemoveAxisFromMotionControl

        #region AssignCpuToMotionControlInRule

        /// <summary>
        /// Rule-time counterpart of AssignCpu. It writes the CPU order number to the group and
        /// gathers every axis logically connected to any of the group's control units. It then
        /// assigns the CPU and rebuilds the controller network with those axes, all on the caller's
        /// graph.
        /// </summary>
        public void AssignCpuToMotionControlInRule(IGraph graph, string controlElectronicsId, MotionControlInfo motionControl)
        {
            ArgumentNullException.ThrowIfNull(graph);
            ArgumentNullException.ThrowIfNull(motionControl);

            var group = GetControlElectronics(controlElectronicsId);

            var orderNumber = GetControllerOrderNumber(motionControl.MotionControlID);

            group.SetCpuOrderNumberInTransaction(graph, orderNumber);

            var controlUnits = group.GetControlUnits();

            var connectedAxisIds = new List<string>();

            foreach (var cu in controlUnits)
            {
                // Axis ids are the targets of the control-unit-to-axis logical connections;
                // GetAssignedControlUnitIdForAxis reads the same connection from the other end,
                // taking the control unit from the source.
                var connections = cu.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection);
                connectedAxisIds.AddRange(connections.Select(x => x.Target.Id));
            }

            var groups = new List<IReadOnlyExtensibleGroup>();

            foreach (var id in connectedAxisIds)
            {
                // Axes are resolved on the caller's graph and cast to the read-only interface that
                // ConnectAllAxesToNetworkInTransaction takes.
                groups.Add((IReadOnlyExtensibleGroup)graph.GetExtensibleGroup(id));
            }

            AssignCpuToMotionControlInTransaction(graph, group, motionControl, shouldUpdateControlUnits: true, config: null);
            ConnectAllAxesToNetworkInTransaction(graph, groups, motionControl, existingNetworkId: string.Empty);
        }

        #endregion AssignCpuToMotionControlInRule

        #region UnassignCpuFromMotionControlInRule

        /// <summary>
        /// Clears the CPU from the group and resets its control unit to the default data, without a
        /// configuration object and without touching networks.
        /// </summary>
        public void UnassignCpuFromMotionControlInRule(IGraph graph, string controlElectronicsId)
        {
            var group = GetControlElectronics(controlElectronicsId);

            UnassignCpuFromMotionControlInTransaction(graph, group);
        }

        #endregion UnassignCpuFromMotionControlInRule

        #region UnassignCpu

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       UnassignCpu
        //!
        //! \date        03/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \params      cpuId:                 Id of the apu
        //!              controlElectronicsId:  Id of the controlelectronicsGroup
        //!              config:                Configuration object
        //-------------------------------------------------------------------------------------------------------------------
        public void UnassignCpu(string cpuId, string controlElectronicsId, IConfiguration config)
        {
            if (string.IsNullOrEmpty(cpuId))
            {
                throw new ArgumentNullException("cpuId");
            }

            if (string.IsNullOrEmpty(controlElectronicsId))
            {
                throw new ArgumentNullException("controlElectronicsId");
            }

            ArgumentNullException.ThrowIfNull(config);

            // Listing all groups refreshes the group cache as a side effect; the group is then
            // picked by id.
            var controlElectronicsGroup = GetControlElectronicsGroups().FirstOrDefault(x => x.Id == controlElectronicsId);

            SizerCommand.CreateAndExecute("ID_Command_SetControlElectronicsAssignedCPU", graph =>
            {
                UnassignCpuFromMotionControlInTransactionWithConfig(graph, controlElectronicsGroup, config);

                // Removes the first motion control network that has the device cpuId connected;
                // nothing is removed when there is none.
                var net = graph.GetNetworks()
                               .Where(x => x.Type is MotionControlNetworkType)
                               .FirstOrDefault(x => x.GetConnectedDevices().Any(a => a.Id == cpuId));
                if (net is not null)
                {
                    graph.Remove(net);
                }
            });
        }

        #endregion UnassignCpu

        #region UnassignPropertyContainer

        /// <summary>
        /// Items that are axis groups are taken off their motion control network first. Every item
        /// id, axis or not, is then unassigned from the unit and reported in
        /// ControlUnitGenerationChanged.
        /// </summary>
        public void UnassignPropertyContainer(string controlUnitId, IEnumerable<string> itemIds)
        {
            if (string.IsNullOrEmpty(controlUnitId))
            {
                throw new ArgumentNullException("controlUnitId");
            }

            SizerCommand.CreateAndExecute("ID_Command_SetControlUnitAssignedAxes", graph =>
            {
                List<string> itemIdsToDispatch = new();

                foreach (var itemId in itemIds)
                {
                    var axisGroup = _solutionGraph.GetExtensibleGroup(itemId);
                    if (axisGroup?.Type is AxisGroupType)
                    {
                        RemoveAxisFromMotionControlNetworkInTransaction(graph, axisGroup.Id);
                    }

                    itemIdsToDispatch.Add(itemId);
                }

                GetControlUnit(controlUnitId).UnAssignPropertyContainerInTransaction(graph, itemIds);
                _graphChangeDispatcher.Dispatch(new ControlUnitGenerationChanged(graph, itemIdsToDispatch));
            });
        }

        /// <summary>
        /// Same steps as UnassignPropertyContainer without the change dispatch, for use inside an
        /// existing command.
        /// </summary>
        private void UnassignPropertyContainerInTransaction(IGraph graph, string controlUnitId, IEnumerable<string> itemIds)
        {
            foreach (var itemId in itemIds)
            {
                var axisGroup = _solutionGraph.GetExtensibleGroup(itemId);
                if (axisGroup?.Type is AxisGroupType)
                {
                    RemoveAxisFromMotionControlNetworkInTransaction(graph, axisGroup.Id);
                }
            }

            GetControlUnit(controlUnitId).UnAssignPropertyContainerInTransaction(graph, itemIds);
        }

        /// <summary>
        /// Rule variant on the caller's graph: a null or empty item list returns at once. A missing
        /// control unit skips the unassignment, while the network removals still happen.
        /// </summary>
        public void UnassignPropertyContainerInRule(IGraph graph, string controlUnitId, IEnumerable<string> itemIds)
        {
            if (string.IsNullOrEmpty(controlUnitId))
            {
                throw new ArgumentNullException("controlUnitId");
            }

            if (itemIds is null || !itemIds.Any())
            {
                return;
            }

            foreach (var itemId in itemIds)
            {
                var axisGroup = _solutionGraph.GetExtensibleGroup(itemId);
                if (axisGroup?.Type is AxisGroupType)
                {
                    RemoveAxisFromMotionControlNetworkInTransaction(graph, axisGroup.Id);
                }
            }

            GetControlUnit(controlUnitId)?.UnAssignPropertyContainerInTransaction(graph, itemIds);
        }

        #endregion UnassignPropertyContainer

        #endregion |Write Access|

        #region |Writing Private Methods|

        #region GetExistingNetworkIdByMotionControl

        /// <summary>
        /// Searches the read graph, not a transaction graph, for the first motion control network
        /// the controller device is connected to. Returns its id, or null when there is none.
        /// </summary>
        private string GetExistingNetworkIdByMotionControl(MotionControlInfo motionControl)
        {
            string? existingNetworkId = null;
            var networks = _solutionGraph.GetNetworks().Where(x => x.Type is MotionControlNetworkType);
            foreach (var net in networks)
            {
                var motionControlInNetwork = net.GetConnectedDevices().FirstOrDefault(x => x.Id.Equals(motionControl.MotionControlID));
                if (motionControlInNetwork != null)
                {
                    existingNetworkId = net.Id;
                    break;
                }
            }

            return existingNetworkId;
        }

        #endregion GetExistingNetworkIdByMotionControl

        #region GetExistingNetworkByAxis

        /// <summary>
        /// Searches the given graph for the first motion control network that has any of the item
        /// ids among its connected extensible groups.
        /// </summary>
        private static INetwork? GetExistingNetworkByAxis(IGraph graph, IEnumerable<string> itemIds)
        {
            var network = graph.GetNetworks().Where(x => x.Type is MotionControlNetworkType)
                               .FirstOrDefault(x => x.GetConnectedExtensibleGroups().Any(e => itemIds.Contains(e.Id)));
            return network;
        }

        #endregion GetExistingNetworkByAxis

        #region AssignCpuToMotionControlInTransaction

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       AssignCpuToMotionControlInTransaction
        //! \date        06/Oct/2025 (V17.0)
        //!
        //! \return      void
        //!
        //! \param       graph:                     Graph
        //!              controlElectronicsGroup:   ControlElectronicsGroup in which CPU is assigned
        //!              motionControl:             Motion control with CPU and CU order numbers
        //!              shouldUpdateControlUnits:  Bool to update the CU Modules or Not
        //!              config:                    Optional config to update CPU Tech Pack of Configuration Object.
        //-------------------------------------------------------------------------------------------------------------------
        private void AssignCpuToMotionControlInTransaction(IGraph graph, IControlElectronicsGroup controlElectronicsGroup, MotionControlInfo motionControl, bool shouldUpdateControlUnits, IConfiguration? config)
        {
            // Without a CPU record, the order number is empty and the integrated control unit
            // generation is None.
            var cpuData = GetCentralProcessingUnitData(motionControl.MotionControlID);
            var cpuOrderNumber = cpuData?.OrderNumber ?? string.Empty;
            var cuiGeneration = cpuData?.CUIntegratedGen ?? ControlUnitGeneration.None;
            // The motion control device id is stored as the group's CPU id; later CNC software
            // lookups read it back through GetAssignedCPUId.
            controlElectronicsGroup.AssignCPUInTransaction(graph, motionControl.MotionControlID, cpuOrderNumber);

            if (shouldUpdateControlUnits)
            {
                // Add order 0 picks the first control unit for the CPU series, or else the
                // database default.
                var newControlUnitData = GetControlUnitDataOrDefault(motionControl.MotionControlID, 0);
                if (newControlUnitData is null)
                {
                    // With no control unit data at all the method stops here, so the function
                    // module refresh below is skipped too.
                    return;
                }

                // Lazy query over the group's units, evaluated again at each Any and
                // FirstOrDefault below.
                var controlUnitIds = controlElectronicsGroup.GetControlUnits().Select(cu => GetControlUnit(cu.Id)).Where(cu => cu is not null);
                // Only the first integrated unit is updated; the group's other units keep their
                // data.
                if (controlUnitIds.Any(cu => cu?.GetControlUnitType() == ControlUnitType.Integrated))
                {
                    // If the controlElectronics has integrated control unit, update it, don't create a new one.
                    UpdateIntegratedControlUnitDeviceInGroupInTransaction(graph, controlElectronicsGroup, newControlUnitData, config);
                }
                else
                {
                    // If the controlElectronics doesn't have a CU device, the created one in the dialog was not committed. Therefore, before assigning a CPU, it should create the CU.
                    string? cuDeviceId = _featureToggleState.EnableCU3203
                        ? controlUnitIds.FirstOrDefault(x => x.GetControlUnitGeneration() == cuiGeneration)?.Id
                        : controlUnitIds.FirstOrDefault()?.Id;

                    // cuDeviceId is missing and cpu has cui, so the correct cu has not been created previously. So it should be created now.
                    if (cuiGeneration != ControlUnitGeneration.None && cuDeviceId is null)
                    {
                        // Example: toggle on, CPU integrated generation Gen3, and a group holding
                        // one unit of another generation. No unit matches, so a new one is created
                        // here and then updated, while the existing unit stays. With generation
                        // None and no unit, the id stays null and nothing is updated.
                        cuDeviceId = CreateControlUnitInTransaction(graph, controlElectronicsGroup.Id);
                    }

                    // If the controlElectronics has a CU device, Update it.
                    UpdateControlUnitDeviceInGroupInTransaction(graph, controlElectronicsGroup, newControlUnitData, cuDeviceId, config);
                }
            }

            // Runs over every control unit in the project, not only this group's, and
            // GetControlUnits() also rebuilds the control unit cache.
            foreach (var controlUnit in GetControlUnits())
            {
                foreach (var container in controlUnit.GetAxisPropertyContainers())
                {
                    var cncSoftware = GetCncSoftware(motionControl.MotionControlID);
                    // Function modules are rebuilt for the current CNC software, starting from the
                    // container's existing modules.
                    var newFunctionModuleContainer = _functionModuleContainerFactory.CreateFromCurrent(controlUnit.Id, container.ItemId, cncSoftware, container.FunctionModules);
                    var updatedContainer = container.Clone();
                    updatedContainer.FunctionModules = newFunctionModuleContainer;

                    // A container is replaced only when the clone with rebuilt modules differs
                    // from it; unchanged containers leave the graph untouched.
                    if (!container.Equals(updatedContainer))
                    {
                        // Replacement is unassign then assign; the updated clone keeps the same
                        // item id.
                        controlUnit.UnAssignPropertyContainerInTransaction(graph, new[] { container.ItemId });
                        controlUnit.AssignPropertyContainerInTransaction(graph, new[] { updatedContainer });
                    }
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief        UpdateControlUnitDeviceInGroupInTransaction
        //! \date        07/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \params      graph:                 Graph
        //!              controlElectronicsGroup
        //!              controlUnitData:       CU Data of the new cpu or Default CU Data
        //!              cuId:                  Optional Id of cuDevice to be updated.
        //!              config:                Optional config to update CPU Tech Pack of Configuration Object.
        //-------------------------------------------------------------------------------------------------------------------
        private void UpdateControlUnitDeviceInGroupInTransaction(IGraph graph, IReadOnlyControlElectronicsGroup controlElectronicsGroup, ControlUnitData? controlUnitData, string? cuId, IConfiguration? config = null)
        {
            // Does nothing when cuId names no control unit or no data is given. The CNC software
            // comes from the group's assigned CPU id, the motion control device id stored at
            // assignment.
            var controlUnit = GetControlUnit(cuId);
            if (controlUnit is not null && controlUnitData is not null)
            {
                string cpuId = controlElectronicsGroup.GetAssignedCPUId();
                string cncSoftware = GetCncSoftware(cpuId);
                controlUnit.UpdateDeviceInTransaction(graph, controlUnitData, config, cncSoftware);
            }
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       UpdateIntegratedControlUnitDeviceInGroupInTransaction
        //! \date        07/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \params      graph:                 Graph
        //!              controlElectronicsGroup:
        //!              controlUnitData:       CU Data of the new cpu or Default CU Data
        //!              config:                Optional config to update CPU Tech Pack of Configuration Object.
        //-------------------------------------------------------------------------------------------------------------------
        private void UpdateIntegratedControlUnitDeviceInGroupInTransaction(IGraph graph, IReadOnlyControlElectronicsGroup controlElectronicsGroup, ControlUnitData? controlUnitData, IConfiguration? config = null)
        {
            // Stops after the first integrated unit; the group's other units are left as they are.
            foreach (var controlunit in controlElectronicsGroup.GetControlUnits())
            {
                var controlUnit = GetControlUnit(controlunit.Id);
                if (controlUnit is not null && controlUnit.GetControlUnitType() == ControlUnitType.Integrated && controlUnitData is not null)
                {
                    string cpuId = controlElectronicsGroup.GetAssignedCPUId();
                    string cncSoftware = GetCncSoftware(cpuId);
                    controlUnit.UpdateDeviceInTransaction(graph, controlUnitData, config, cncSoftware);
                    break;
                }
            }
        }

        /// <summary>
        /// Only axis property containers go on the network; other container kinds stay attached to
        /// the control unit only. Groups are resolved in the read graph.
        /// </summary>
        private void ConnectPropertyContainersToNetworkInTransaction(IGraph graph, IEnumerable<PropertyContainer> properties, MotionControlInfo motionControl, string existingNetworkId)
        {
            var axisPropertyContainers = properties.OfType<AxisPropertyContainer>();
            List<IReadOnlyExtensibleGroup> axesToAdd = new();

            var groupIds = axisPropertyContainers.Select(x => x.ItemId);
            foreach (var id in groupIds)
            {
                axesToAdd.Add(_solutionGraph.GetExtensibleGroup(id));
            }

            ConnectAllAxesToNetworkInTransaction(graph, axesToAdd, motionControl, existingNetworkId);
        }

        /// <summary>
        /// With an empty or null existingNetworkId, the controller's current network is replaced:
        /// the given axes are disconnected from it and it is deleted. The first axis then creates a
        /// new network with the controller, and the rest join it. With an id given, each axis is
        /// moved to that network. The list passed in is modified.
        /// </summary>
        private void ConnectAllAxesToNetworkInTransaction(IGraph graph, List<IReadOnlyExtensibleGroup> axesToAdd, MotionControlInfo motionControl, string existingNetworkId)
        {
            var networkType = new MotionControlNetworkType();

            if (string.IsNullOrEmpty(existingNetworkId))
            {
                // Looked up in the read graph; null when the controller has no network.
                var getNetworkIdByMotionControl = GetExistingNetworkIdByMotionControl(motionControl);
                if (getNetworkIdByMotionControl is not null)
                {
                    var network = graph.GetNetwork(getNetworkIdByMotionControl);

                    axesToAdd.ForEach(network.Disconnect);
                    graph.Remove(network);
                }

                // Example with axes A, B, C: A is added with an empty id and creates a network
                // holding the controller. Its id is read back, A leaves the list, and B and C join
                // that network in the loop below. With a single axis, the loop alone creates the
                // network.
                if (axesToAdd.Count > 1)
                {
                    var currentAxis = axesToAdd.FirstOrDefault();

                    AddAxisToMotionControlNetworkInTransaction(graph, currentAxis, existingNetworkId, motionControl, networkType);

                    existingNetworkId = GetExistingNetworkIdByMotionControl(motionControl);

                    // Removing the first axis keeps the loop from adding it a second time.
                    axesToAdd.Remove(currentAxis);
                }
            }

            foreach (var group in axesToAdd)
            {
                AddAxisToMotionControlNetworkInTransaction(graph, group, existingNetworkId, motionControl, networkType);
            }
        }

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       AddAxisToMotionControlNetworkInTransaction
        //! \date        08/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \params      graph:                 Graph
        //!              axis2Add:              Axis to be connected to the network
        //!              existingNetworkId:     existingnetwork contains the motionControl in ModularCombinedDialog
        //!              motionControl:         motion control
        //!              networkType:           Motion control network type
        //-------------------------------------------------------------------------------------------------------------------
        private void AddAxisToMotionControlNetworkInTransaction(IGraph graph, IReadOnlyExtensibleGroup axis2Add, string existingNetworkId, MotionControlInfo motionControl, NetworkType networkType)
        {
            // The axis is first taken off the motion control network it is on; if it was the last
            // axis there, that network is deleted, which the lookup below accounts for.
            RemoveAxisFromMotionControlNetworkInTransaction(graph, axis2Add.Id);

            INetwork? network = null;
            if (!string.IsNullOrEmpty(existingNetworkId))
            {
                // When that removal deleted the network, the controller's network that an axis
                // added before in this transaction created is joined instead, if there is one.
                network = graph.GetNetwork(existingNetworkId)
                    ?? graph.GetNetworks().FirstOrDefault(x => x.Type is MotionControlNetworkType && x.GetConnectedDevices().Any(d => d.Id == motionControl.MotionControlID));
            }

            // With no usable network, a new one named after the motion control is created, and the
            // controller device from the read graph is connected to it.
            if (network is null)
            {
                network = graph.CreateNetwork(motionControl.Name, networkType);
                var motionControlInNetwork = _solutionGraph.GetDevice(motionControl.MotionControlID);
                network.Connect(motionControlInNetwork, ConnectionType.User);
            }

            network.Connect(axis2Add, ConnectionType.User);

            // Supported axis types are computed after the connection and sent with the
            // AxisAddedToMotionControlNetwork change.
            var supportedAxisTypes = GetSupportedAxisTypes(axis2Add.Id, motionControl).ToArray();
            _graphChangeDispatcher.Dispatch(new AxisAddedToMotionControlNetwork(graph, axis2Add.Id, supportedAxisTypes));
        }

        /// <summary>
        /// Throws instead of skipping when the control unit cannot be found, so the network steps
        /// after it in ConnectPropertyContainersInTransaction are not reached.
        /// </summary>
        private void ConnectPropertyContainersToControlUnitInTransaction(IGraph graph, IEnumerable<PropertyContainer> containers, string controlUnitId)
        {
            IControlUnitAdapter? controlUnit = GetControlUnit(controlUnitId);
            if (controlUnit is null)
            {
                throw new InvalidOperationException("controlUnit");
            }

            controlUnit.AssignPropertyContainerInTransaction(graph, containers);
        }

        #endregion AssignCpuToMotionControlInTransaction

        #region UnassignCpuFromMotionControlInTransaction

        private void UnassignCpuFromMotionControlInTransaction(IGraph graph, IControlElectronicsGroup controlElectronicsGroup)
        {
            UnassignCpuFromMotionControlInTransactionInternal(graph, controlElectronicsGroup, null);
        }

        private void UnassignCpuFromMotionControlInTransactionWithConfig(IGraph graph, IControlElectronicsGroup controlElectronicsGroup, IConfiguration config)
        {
            UnassignCpuFromMotionControlInTransactionInternal(graph, controlElectronicsGroup, config);
        }

        /// <summary>
        /// The CPU is cleared first, then the group's control unit is reset to the database default
        /// data. An integrated unit is updated in place; otherwise the group's first control unit
        /// device is updated. Nothing is reset when the database has no default.
        /// </summary>
        private void UnassignCpuFromMotionControlInTransactionInternal(IGraph graph, IControlElectronicsGroup controlElectronicsGroup, IConfiguration? config)
        {
            controlElectronicsGroup.UnassignCPUInTransaction(graph);

            // An empty motion control id makes GetControlUnitDataByCpuOrDefault skip the CPU
            // lookup and return the default control unit.
            var controlUnitData = GetDefaultControlUnitData(string.Empty);
            if (controlUnitData is null)
            {
                return;
            }

            var isIntegrated = controlElectronicsGroup.GetControlUnits().Any(cu =>
            {
                var controlUnit = GetControlUnit(cu.Id);
                if (controlUnit is null) { return false; }
                return controlUnit.GetControlUnitType() == ControlUnitType.Integrated;
            });

            // The id read here is a control unit device id; in the non-integrated case it is the
            // unit UpdateControlUnitDeviceInGroupInTransaction updates.
            string cpuId = controlElectronicsGroup.GetFirstControlUnitDeviceId();
            if (isIntegrated)
            {
                UpdateIntegratedControlUnitDeviceInGroupInTransaction(graph, controlElectronicsGroup, controlUnitData, config);
            }
            else
            {
                UpdateControlUnitDeviceInGroupInTransaction(graph, controlElectronicsGroup, controlUnitData, cpuId, config);
            }
        }

        #endregion UnassignCpuFromMotionControlInTransaction

        #region RemoveAxisFromMotionControlNetworkInTransaction

        //-------------------------------------------------------------------------------------------------------------------
        //! \brief       RemoveAxisFromMotionControlNetworkInTransaction
        //! \date        08/Oct/2025 (V17.0)
        //!
        //! \returns     void
        //!
        //! \params      graph:   Graph
        //!              axisId:  Id of the axis to be disconnected from the existing Network
        //-------------------------------------------------------------------------------------------------------------------
        public void RemoveAxisFromMotionControlNetworkInTransaction(IGraph graph, string axisId)
        {
            // Searches the caller's graph rather than the read graph; an axis on no motion control
            // network is left as is.
            INetwork? existingNetwork = GetExistingNetworkByAxis(graph, new[] { axisId });
            if (existingNetwork is null)
            {
                return;
            }

            IExtensibleGroup axis = graph.GetExtensibleGroup(axisId);
            existingNetwork.Disconnect(axis);

            // Only extensible groups are counted, so a network left with just the controller
            // device is removed.
            if (!existingNetwork.GetConnectedExtensibleGroups().Any())
            {
                graph.Remove(existingNetwork);
            }
        }

        #endregion RemoveAxisFromMotionControlNetworkInTransaction

        /// <summary>
        /// Returns the source id of the first control-unit-to-axis logical connection on the axis,
        /// or an empty string when the axis has none.
        /// </summary>
        private static string GetAssignedControlUnitIdForAxis(IReadOnlyLogicalConnectable axis)
        {
            LogicalConnectionWrapper logicalConnectionWrapper = new LogicalConnectionWrapper(axis, LogicalConnectionGuids.ControlUnitAxisConnection);

            ILogicalConnection? connection = logicalConnectionWrapper.GetConnections().FirstOrDefault();
            if (connection is null)
            {
                return string.Empty;
            }
            return connection.Source.Id;
        }

        #endregion |Writing Private Methods|
    }
}

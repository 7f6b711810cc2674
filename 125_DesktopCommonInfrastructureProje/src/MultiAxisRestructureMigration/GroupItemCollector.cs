/*
 * Gathers DC links, control electronics groups, axis groups and 24 V power supply devices from a
 * project graph and moves them under one multi-axis group. That group is created lazily on first
 * need and shared by every method through _multiAxisGroup. Callers register items with AddDcLink
 * and AddControlElectronicsGroup, then restructure through CreateMultiAxisGroupWithDevices or
 * TryCreateMultiAxisGroupByCeGroup. CreatePowerSupply24VDeviceIfNeeded relies on the control unit
 * connections recorded by Collect24vDevicesAndCuaAxesByCeCu, so it runs after that method. The
 * id-keyed dictionaries record what has been collected, and each item moved is removed from the
 * caller's own list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration
{
    internal sealed class GroupItemCollector
    {
        /// <summary>
        /// Graph in which every lookup, connection and move is performed.
        /// </summary>
        IGraph graph;
        private readonly INameService nameService;
        private readonly IWriteVersionInfo versionWriter;
        private readonly IGroup parentGroup;
        private readonly MultiAxisGroupKind multiAxisGroupKind;

        private const string ConsumerGroups = "ConsumerGroups";
        private const string ConsumerGroupId = "ConsumerGroupId";

        /// <summary>
        /// Null until CreateGroup first runs; afterwards it is the target of every move into the
        /// new group.
        /// </summary>
        private IExtensibleGroup _multiAxisGroup;

        /// <summary>
        /// Keyed by group id; filled by AddControlElectronicsGroup and CollectCeGroup. Their
        /// control units drive the axis and 24 V collection.
        /// </summary>
        private readonly Dictionary<string, IExtensibleGroup> _movedControlElectronicsGroups;
        /// <summary>
        /// Power supply devices collected for moving. CreatePowerSupply24VDeviceIfNeeded reuses the
        /// first one instead of creating a new device.
        /// </summary>
        private readonly Dictionary<string, IDevice> _movedPowerSupplyDevices;
        private readonly Dictionary<string, IExtensibleGroup> _dcLinks;
        /// <summary>
        /// Axes already moved, keyed by group id. CollectCuaAxes skips these, and
        /// TryCreateMultiAxisGroupByCeGroup returns their ids.
        /// </summary>
        private readonly Dictionary<string, IExtensibleGroup> _movedAxes;
        /// <summary>
        /// Control-unit-side 24 V connections that were disconnected because their power supply was
        /// not in the caller's list. SetPowerSupply24vCuConnection later recreates them from the
        /// kept power supply.
        /// </summary>
        private readonly IList<ILogicalConnection> _powerSupply24VControlUnitConnections;

        public GroupItemCollector(IGraph graph, INameService nameService, IWriteVersionInfo versionWriter, IGroup parentGroup, MultiAxisGroupKind multiAxisGroupKind)
        {
            this.graph = graph;
            this.nameService = nameService;
            this.versionWriter = versionWriter;
            this.parentGroup = parentGroup;
            this.multiAxisGroupKind = multiAxisGroupKind;
            _movedControlElectronicsGroups = new Dictionary<string, IExtensibleGroup>();
            _movedPowerSupplyDevices = new Dictionary<string, IDevice>();
            _dcLinks = new Dictionary<string, IExtensibleGroup>();
            _movedAxes = new Dictionary<string, IExtensibleGroup>();
            _powerSupply24VControlUnitConnections = new List<ILogicalConnection>();
        }

        public void AddDcLink(IExtensibleGroup dcLink)
        {
            // A DC link already registered under the same id is ignored.
            if (_dcLinks.ContainsKey(dcLink.Id))
                return;

            _dcLinks.Add(dcLink.Id, dcLink);
        }

        public void AddControlElectronicsGroup(IExtensibleGroup controlElectronicsGroup)
        {
            // A group already registered under the same id is ignored.
            if (_movedControlElectronicsGroups.ContainsKey(controlElectronicsGroup.Id))
                return;

            _movedControlElectronicsGroups.Add(controlElectronicsGroup.Id, controlElectronicsGroup);
        }

        public void CreateMultiAxisGroupWithDevices(List<IExtensibleGroup> controlElectronicsGroups, List<IDevice> powerSupplyDevices)
        {
            // The order is required: the group must exist before DC links move into it, and DC
            // links must be in place before their assigned axes move under them.
            CreateGroup();
            MoveOrCreateDcLinks();
            CollectAndMoveAssignedAxesUnderDcLink();
            // A vector group stops after the axes, so no control electronics groups or 24 V
            // devices are pulled in.
            if (multiAxisGroupKind == MultiAxisGroupKind.VectorGroup)
                return;
            // Uses the axes that the previous step placed in _movedAxes.
            CollectCeGroups(controlElectronicsGroups);
            Collect24vDevicesByDcLinks(powerSupplyDevices);
        }

        /// <summary>
        /// Moves the axes connected to each registered control unit, along with their control
        /// electronics groups, into the multi-axis group. It then derives DC link assignment data
        /// from those axes and returns their ids.
        /// </summary>
        public IEnumerable<string> TryCreateMultiAxisGroupByCeGroup(IDBAdapterForMotorModules momoDbAdapter, IDBAdapterForDcLink dcLinkDbAdapter, IDBAdapterForFreqConv dbAdapterForFreqConv)
        {
            foreach (var movedControlElectronicsGroup in _movedControlElectronicsGroups.Values)
            {
                var controlUnitDevices = movedControlElectronicsGroup.GetDevices().Where(d => d.DeviceType.Equals(Desktop.CE.PlugIn.Types.ControlUnit.ControlUnitDeviceType.GetInstance()));
                foreach (var controlUnit in controlUnitDevices)
                {
                    TryCreateMultiAxisGroupByCuAxisConnection(controlUnit);
                }

                // A control electronics group follows only if one of its control units has an axis
                // connection; otherwise it stays where it is.
                if (_multiAxisGroup != null && controlUnitDevices.Any(cu => cu.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Any()))
                {
                    graph.Move(movedControlElectronicsGroup, _multiAxisGroup);
                }
            }

            if (_movedAxes.Count > 0)
            {
                var axisPropertyContainers = MultiAxisGroupHandler.CreateDcLinkAxisPropertyContainers(_movedAxes.Values, momoDbAdapter, dcLinkDbAdapter, dbAdapterForFreqConv);
                // OrderByDescending on a bool puts containers whose TypeOfConstruction is set
                // first. For containers [unset, X], X is used. If none is set, the sort is stable,
                // so the first container is used.
                DCLinkGraphHelper.SetAssignmentProperties(_dcLinks.Values.First(), axisPropertyContainers.OrderByDescending(x => x.TypeOfConstruction.HasValue).First());
                PortfolioDataUpdater portfolioDataUpdater = new PortfolioDataUpdater(_dcLinks.Values.First());
                // Only MultiAxis axes get the portfolio update; coupled single axes are skipped.
                foreach (var axisGroup in _movedAxes.Values)
                {
                    var axisDriveType = axisGroup.RestoreEnum<AxisDriveType>("AxisDriveType");
                    if (axisDriveType == AxisDriveType.MultiAxis)
                    {
                        portfolioDataUpdater.Update(axisGroup);
                    }
                }
            }
            return _movedAxes.Keys.ToArray();
        }

        /// <summary>
        /// For each control-unit-to-axis connection, CreateGroup and MoveOrCreateDcLinks are
        /// repeated. The first call creates the group and, if no DC link was registered, a new DC
        /// link. Later calls only move the existing DC links into the same group again.
        /// </summary>
        private void TryCreateMultiAxisGroupByCuAxisConnection(IDevice cu)
        {
            var connections = cu.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection);
            foreach (var connection in connections)
            {
                CreateGroup();
                MoveOrCreateDcLinks();

                var axisGroup = graph.GetExtensibleGroup(connection.Target.Id);
                var axisDriveType = axisGroup.RestoreEnum<AxisDriveType>("AxisDriveType");
                // Coupled single axes go directly under the multi-axis group. Every other drive
                // type goes under the first DC link and is assigned to it.
                if (axisDriveType == AxisDriveType.CoupledSingleAxis)
                {
                    graph.Move(axisGroup, _multiAxisGroup);
                    _movedAxes.Add(axisGroup.Id, axisGroup);
                }
                else
                {
                    graph.Move(axisGroup, _dcLinks.Values.First());
                    AssignAxisToDcLink(axisGroup.Id);
                    _movedAxes.Add(axisGroup.Id, axisGroup);
                }
            }
        }

        /// <summary>
        /// Links the axis to the first DC link with power group id 0. The continuous and maximum
        /// power selection connections are added only when absent, so a repeated assignment does
        /// not duplicate them. The axis's arrangement order is then recorded.
        /// </summary>
        private void AssignAxisToDcLink(string axisId)
        {
            var dcLinkAxisFilteredConnector = new LogicalConnectionWrapper(_dcLinks.Values.First(),
                LogicalConnectionGuids.DcLinkAxisConnection);
            var dcLinkContPowerFilteredConnector = new LogicalConnectionWrapper(_dcLinks.Values.First(), LogicalConnectionGuids.DcLinkContPowerSelection);
            var dcLinkMaxPowerFilteredConnector = new LogicalConnectionWrapper(_dcLinks.Values.First(), LogicalConnectionGuids.DcLinkMaxPowerSelection);
            dcLinkAxisFilteredConnector.Connect(graph, axisId, ac => ac.StoreInt("AxisAssignmentPowerGroupId", 0));
            if (!dcLinkContPowerFilteredConnector.IsExists(axisId))
                dcLinkContPowerFilteredConnector.Connect(graph, axisId);
            if (!dcLinkMaxPowerFilteredConnector.IsExists(axisId))
                dcLinkMaxPowerFilteredConnector.Connect(graph, axisId);
            var axisGroup = graph.GetExtensibleGroup(axisId);
            SetArrangementOrder(axisGroup, _dcLinks.Values.First());
        }

        private void SetArrangementOrder(IExtensibleGroup axisGroup, IExtensibleGroup dcLink)
        {
            var axisConnectedTo = GetConnectedAxisId(axisGroup);

            DcLinkArrangementAdapter.AddArrangementOrderInformation(dcLink, axisGroup.Id, axisConnectedTo);
        }

        /// <summary>
        /// Follows the axis's motor module through its double motor module connection to the
        /// partner device and returns the partner's group id. It returns null at any missing step,
        /// for example an axis without a motor module or a module without a partner.
        /// </summary>
        private string GetConnectedAxisId(IGroup axisGroup)
        {
            var lMmDeviceId = axisGroup.GetDevices().FirstOrDefault(ex => ex.DeviceType.DeviceTypeId == Converter.PlugIn.Types.MotorModule.MotorModuleDeviceType.SizerDeviceTypeId.ToString())?.Id;
            if (string.IsNullOrEmpty(lMmDeviceId))
            {
                return null;
            }

            var rMmDeviceId = graph.GetDevice(lMmDeviceId)?.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection).FirstOrDefault()?.Target?.Id;
            if (string.IsNullOrEmpty(rMmDeviceId))
            {
                return null;
            }

            return graph.GetDevice(rMmDeviceId)?.GetGroup()?.Id;
        }

        /// <summary>
        /// For every control unit in the collected control electronics groups, moves its
        /// not-yet-moved coupled single axes and gathers its 24 V power supplies. It then moves all
        /// gathered power supplies into the multi-axis group.
        /// </summary>
        public void Collect24vDevicesAndCuaAxesByCeCu(List<IDevice> powerSupplyDevices)
        {
            foreach (var movedControlElectronicsGroup in _movedControlElectronicsGroups.Values)
            {
                var controlUnitDevices = movedControlElectronicsGroup.GetDevices().Where(d => d.DeviceType.Equals(Desktop.CE.PlugIn.Types.ControlUnit.ControlUnitDeviceType.GetInstance()));
                foreach (var controlUnit in controlUnitDevices)
                {
                    CollectCuaAxes(controlUnit);
                    // The connection Source is the power supply and the Target is this control
                    // unit.
                    var powerSupplyConnections = controlUnit.GetLogicalConnections(LogicalConnectionGuids.PowerSupply24VControlUnit);
                    if (powerSupplyConnections != null && powerSupplyConnections.Any())
                        CollectPowerSupplyDevicesAndCu24VConnections(powerSupplyDevices, powerSupplyConnections, moveConnection: true);
                }
            }

            // This also moves power supplies collected earlier through DC links. They are moved
            // into the same group again, and List.Remove simply finds nothing.
            Move24vDevices(powerSupplyDevices);
        }

        public void CreatePowerSupply24VDeviceIfNeeded()
        {
            // Prefers an already collected power supply; a new device is created inside the
            // multi-axis group only when none was collected.
            var powerSupplyDevice = _movedPowerSupplyDevices.Values.FirstOrDefault();
            if (powerSupplyDevice == null)
                powerSupplyDevice = MultiAxisGroupHandler.CreatePowerSupply24VDevice(nameService, versionWriter, _multiAxisGroup);
            SetPowerSupply24vCuConnection(powerSupplyDevice);
        }

        private void SetPowerSupply24vCuConnection(IReadOnlyDevice powerSupplyDevice)
        {
            if (powerSupplyDevice == null)
                return;
            foreach (var connectionTargetId in _powerSupply24VControlUnitConnections.Select(x => x.Target.Id))
            {
                // Only control units that now live inside a collected control electronics group
                // are reconnected.
                bool result = _movedControlElectronicsGroups.Values.Select(ce => ce.GetDevices().FirstOrDefault(cu => cu.Id == connectionTargetId)).Any(x => x != null);
                if (result == false)
                {
                    continue;
                }
                
                // Consumer groups are stored on the power supply as a JSON list under
                // "ConsumerGroups".
                var consumerGroups = powerSupplyDevice.RestoreListJson<ConsumerGroup>(ConsumerGroups);
                // An empty list ends the whole method, so none of the remaining recorded
                // connections are recreated either.
                if (consumerGroups.Count == 0)
                    return;

                var powerSupply24VControlUnitConnection = new LogicalConnectionWrapper(powerSupplyDevice, LogicalConnectionGuids.PowerSupply24VControlUnit);
                // The new connection carries the id of the first consumer group.
                powerSupply24VControlUnitConnection.Connect(graph, connectionTargetId, c =>
                    c.StoreString(ConsumerGroupId, consumerGroups[0].Id.ToString())
                );
            }
        }

        /// <summary>
        /// Finds the control electronics group that owns the control unit driving this axis and
        /// adds it to the collected set.
        /// </summary>
        private void CollectCeGroup(List<IExtensibleGroup> controlElectronicsGroups, IReadOnlyLogicalConnectable axis)
        {
            if (axis == null)
                return;
            var connectionWrapper = new LogicalConnectionWrapper(axis, LogicalConnectionGuids.ControlUnitAxisConnection);
            var connection = connectionWrapper.GetConnections();
            if (!connection.Any())
                return;
            // Only the first connection's source identifies the control unit, matched by both
            // control unit type id and device id.
            var ceGroup = controlElectronicsGroups.FirstOrDefault(ce =>
                ce.GetDevices().Any(x => x.DeviceType.DeviceTypeId == Desktop.CE.PlugIn.Types.ControlUnit.ControlUnitDeviceType.SizerDeviceTypeId.ToString() &&
                                         x.Id == connection.First().Source.Id));

            if (ceGroup == null)
            {
                // When no candidate group holds that control unit, all of the axis's control unit
                // connections are removed, leaving the axis without a control unit.
                RemoveCuConnection(connection);
                return;
            }
            if (_movedControlElectronicsGroups.ContainsKey(ceGroup.Id))
                return;
            _movedControlElectronicsGroups.Add(ceGroup.Id, ceGroup);
        }

        private void CollectCeGroups(List<IExtensibleGroup> controlElectronicsGroups)
        {
            foreach (var axisGroup in _movedAxes.Values)
                CollectCeGroup(controlElectronicsGroups, axisGroup);

            // Covers every collected group, including ones registered through
            // AddControlElectronicsGroup, not only those found through axes.
            foreach (var controlElectronicsGroup in _movedControlElectronicsGroups.Values)
            {
                // Removing the group from the caller's list leaves that list with only the groups
                // that stay in place.
                controlElectronicsGroups.Remove(controlElectronicsGroup);
                graph.Move(controlElectronicsGroup, _multiAxisGroup);
            }
        }

        /// <summary>
        /// moveConnection false: DC-link-side connections to unlisted power supplies are
        /// disconnected without being recorded for recreation.
        /// </summary>
        private void Collect24vDevicesByDcLinks(List<IDevice> powerSupplyDevices)
        {
            foreach (var dcLink in _dcLinks.Values)
            {
                var powerSupplyConnections = dcLink.GetLogicalConnections(LogicalConnectionGuids.PowerSupply24VDcLinkConnection);
                if (powerSupplyConnections != null && powerSupplyConnections.Any())
                    CollectPowerSupplyDevicesAndCu24VConnections(powerSupplyDevices, powerSupplyConnections, moveConnection: false);
            }

            Move24vDevices(powerSupplyDevices);
        }

        private void Move24vDevices(List<IDevice> powerSupplyDevices)
        {
            foreach (var powerSupplyDevice in _movedPowerSupplyDevices.Values)
            {
                powerSupplyDevices.Remove(powerSupplyDevice);
                graph.Move(powerSupplyDevice, _multiAxisGroup);
            }
        }

        /// <summary>
        /// Each connection's Source is a power supply. Sources already collected are skipped. A
        /// source missing from powerSupplyDevices has its connection disconnected, and the
        /// connection is recorded first when moveConnection is true.
        /// </summary>
        private void CollectPowerSupplyDevicesAndCu24VConnections(IEnumerable<IDevice> powerSupplyDevices, IEnumerable<ILogicalConnection> powerSupplyConnections,
            bool moveConnection)
        {
            foreach (var powerSupplyConnection in powerSupplyConnections)
            {
                if (_movedPowerSupplyDevices.ContainsKey(powerSupplyConnection.Source.Id))
                    continue;
                var powerSupplyDevice = powerSupplyDevices.FirstOrDefault(p => p.Id == powerSupplyConnection.Source.Id);
                if (powerSupplyDevice == null)
                {
                    if (moveConnection)
                    {
                        _powerSupply24VControlUnitConnections.Add(powerSupplyConnection);
                    }
                    powerSupplyConnection.Disconnect();
                    continue;
                }
                _movedPowerSupplyDevices.Add(powerSupplyDevice.Id, powerSupplyDevice);
            }
        }

        /// <summary>
        /// Idempotent: the group is created once and reused by every later call.
        /// </summary>
        private void CreateGroup()
        {
            if (_multiAxisGroup != null)
                return;

            _multiAxisGroup = MultiAxisGroupHandler.CreateMultiAxisGroup(versionWriter, parentGroup, multiAxisGroupKind);
        }

        /// <summary>
        /// Each axis linked to a DC link gets its portfolio data updated from that DC link, is
        /// moved under it, and is recorded as moved.
        /// </summary>
        private void CollectAndMoveAssignedAxesUnderDcLink()
        {
            foreach (var dcLink in _dcLinks.Values)
            {
                PortfolioDataUpdater portfolioDataUpdater = new PortfolioDataUpdater(dcLink);
                var assignedAxes = dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
                    .Select(x => graph.GetExtensibleGroup(x.Target.Id));
                foreach (var assignedAxis in assignedAxes)
                {
                    portfolioDataUpdater.Update(assignedAxis);
                    graph.Move(assignedAxis, dcLink);
                    _movedAxes.Add(assignedAxis.Id, assignedAxis);
                }
            }
        }

        private void CollectCuaAxes(IDevice cu)
        {
            // The filter is checked as the query runs, so axes moved earlier, by this or another
            // path, are skipped.
            var connections = cu.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Where(x => !_movedAxes.ContainsKey(x.Target.Id));
            foreach (var connection in connections)
            {
                var axisGroup = graph.GetExtensibleGroup(connection.Target.Id);
                var axisDriveType = axisGroup.RestoreEnum<AxisDriveType>("AxisDriveType");
                // Axes of any other drive type stay where they are.
                if (axisDriveType == AxisDriveType.CoupledSingleAxis)
                {
                    graph.Move(axisGroup, _multiAxisGroup);
                    _movedAxes.Add(axisGroup.Id, axisGroup);
                }
            }
        }

        private static void RemoveCuConnection(IEnumerable<ILogicalConnection> connections)
        {
            foreach (var connection in connections)
            {
                connection.Disconnect();
            }
        }

        /// <summary>
        /// Needs _multiAxisGroup to be set already. A newly created DC link is registered, so later
        /// calls move it rather than creating another.
        /// </summary>
        private void MoveOrCreateDcLinks()
        {
            if (_dcLinks.Count == 0)
            {
                var dcLink = MultiAxisGroupHandler.CreateDcLink(nameService, versionWriter, _multiAxisGroup);
                AddDcLink(dcLink);
                return;
            }

            foreach (var dcLink in _dcLinks.Values)
            {
                graph.Move(dcLink, _multiAxisGroup);
            }
        }
    }
}

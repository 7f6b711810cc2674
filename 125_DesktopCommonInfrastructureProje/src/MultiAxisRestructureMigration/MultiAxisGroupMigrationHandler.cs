/*
 * Restructures a project graph into multi-axis groups during migration. Handle runs its steps in a
 * fixed order. It first captures the DC link groups, the control electronics groups and the 24 V
 * power supply devices. It then walks the group tree to sort the DC links into GroupItemCollector
 * instances and lets each collector build its group. Control electronics groups that are left over
 * are wrapped in coupled-single-axis collectors, those collectors get their 24 V devices,
 * unconnected 24 V devices are deleted, and the combined altitude and temperature flags are
 * cleared on axes. The steps share and change the collector dictionary and the control electronics
 * list, so their order matters.
 */
using Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;
using Desktop.CE.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration
{
    public sealed class MultiAxisGroupMigrationHandler
    {
        private readonly IGraph _graph;
        private readonly IGroup _rootGroup;
        private IEnumerable<IExtensibleGroup> _dcLinks;
        private List<IExtensibleGroup> _controlElectronicsGroups;
        private List<IDevice> _24Vdevices;
        /// <summary>
        /// Keys have the form "&lt;AxisDriveType&gt;_&lt;guid&gt;", for example "MultiAxis_"
        /// followed by a new GUID. Collect24vDevicesAndAxesByCeCu selects collectors by this
        /// prefix, so only collectors keyed with CoupledSingleAxis get 24 V handling.
        /// </summary>
        private readonly Dictionary<string, GroupItemCollector> _groupItemCollectors;
        private readonly INameService _nameService;
        private readonly IWriteVersionInfo _versionWriter;
        private readonly IDBAdapterForMotorModules _momoDbAdapter;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        private readonly IDBAdapterForDcLink _dcLinkDbAdapter;

        public MultiAxisGroupMigrationHandler(IGraph graph, INameService nameService, IWriteVersionInfo versionWriter,
            IDBAdapterForMotorModules momoDbAdapter, IDBAdapterForDcLink dcLinkDbAdapter, IDBAdapterForFreqConv dbAdapterForFreqConv)
        {
            _graph = graph;
            _nameService = nameService;
            _versionWriter = versionWriter;
            _momoDbAdapter = momoDbAdapter;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            _dcLinkDbAdapter = dcLinkDbAdapter;
            _rootGroup = _graph.GetProject();
            _groupItemCollectors = new Dictionary<string, GroupItemCollector>();
        }

        public void Handle()
        {
            _dcLinks = _graph.GetExtensibleGroups(DcLinkGroupType.GetInstance());
            _controlElectronicsGroups = _graph.GetExtensibleGroups(ControlElectronicsGroupType.GetInstance()).ToList();
            // A device counts as a 24 V supply when its device type id string equals
            // PowerSupply24VDeviceType.SizerDeviceTypeId.
            _24Vdevices = _graph.GetDevices().Where(x => x.DeviceType.DeviceTypeId == PowerSupply24VDeviceType.SizerDeviceTypeId.ToString()).ToList();

            // Passing null lets the first DC link found in a subtree create that subtree's group
            // id.
            CollectDcLinksFromTreeReq(_rootGroup, null);
            CreateMultiAxisGroupByDcLink();
            CreateMultiAxisGroupByRemainingCes();
            MoveRemainingCuDevicesToNewGroup();
            Collect24vDevicesAndAxesByCeCu();
            RemoveEmpty24VDevices();
            UncombineAmbientTempAndInstallAltitudeForMultiAxes();
        }

        private void UncombineAmbientTempAndInstallAltitudeForMultiAxes()
        {
            // Covers every axis in the graph, not only the axes grouped by this migration.
            var axes = _graph.GetExtensibleGroups().Where(g => g.IsAxis());
            foreach (var axis in axes)
            {
                var AxisDriveType = axis.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.AxisDriveType>("AxisDriveType");
                // Axes with any other drive type keep their stored flags.
                if (AxisDriveType == Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis ||
                    AxisDriveType == Shared.Common.DomainModel.Commons.Enums.AxisDriveType.MultiAxis)
                {
                    var axisWriter = _graph.GetWriter(axis);
                    axisWriter.StoreBool("CombInstAlt", false);
                    axisWriter.StoreBool("CombAmbTemp", false);
                }
            }
        }

        private void CreateMultiAxisGroupByRemainingCes()
        {
            // Iterates over a snapshot because the loop removes entries from
            // _controlElectronicsGroups.
            foreach (var ceGroup in _controlElectronicsGroups.ToArray())
            {
                var groupItemCollector = new GroupItemCollector(_graph, _nameService, _versionWriter, ceGroup.GetParent(), Shared.Common.DomainModel.Commons.MultiAxisGroupKind.CoupledSingleAxis);
                groupItemCollector.AddControlElectronicsGroup(ceGroup);
                // If the collector produces nothing, it is dropped and the group stays in the list
                // for MoveRemainingCuDevicesToNewGroup.
                if (groupItemCollector.TryCreateMultiAxisGroupByCeGroup(_momoDbAdapter,_dcLinkDbAdapter,_dbAdapterForFreqConv).Any())
                {
                    var newGroupId = Guid.NewGuid().ToString();
                    var key = Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis + "_" + newGroupId;
                    _groupItemCollectors.Add(key, groupItemCollector);
                    _controlElectronicsGroups.Remove(ceGroup);
                }
            }
        }

        private void CollectDcLinksFromTreeReq(IGroup rootGroup, string newGroupId)
        {
            //find dclinks in actual group
            var allDcLinkIDs = rootGroup.GetGroups().Where(g => _dcLinks.Any(x => x.Id == g.Id)).ToArray();
            for (var i = 0; i < allDcLinkIDs.Length; i++)
            {
                var dcLinkId = allDcLinkIDs[i];
                var dcLinkOnId = _dcLinks.First(x => x.Id == dcLinkId.Id);
                var dcLinkMode = dcLinkOnId.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.AxisDriveType>("DCLinkType");

                // Once generated, the id is reused for later DC links on this level and passed to
                // subgroups. DC links of one mode in a group and its subtree therefore share one
                // collector, parented at the group where the first was found. Sibling subtrees
                // under a group without DC links each get their own id, because every call holds
                // its own copy of newGroupId.
                if (newGroupId == null)
                {
                    newGroupId = Guid.NewGuid().ToString();
                }

                var key = dcLinkMode + "_" + newGroupId;
                if (!_groupItemCollectors.TryGetValue(key, out var groupItemCollector))
                {
                    // The collector kind follows the DC link mode: CoupledSingleAxis maps to
                    // CoupledSingleAxis, and every other mode maps to MultiAxis.
                    groupItemCollector = new GroupItemCollector(_graph, _nameService, _versionWriter, rootGroup, dcLinkMode == Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis ? Shared.Common.DomainModel.Commons.MultiAxisGroupKind.CoupledSingleAxis : Shared.Common.DomainModel.Commons.MultiAxisGroupKind.MultiAxis);
                    _groupItemCollectors.Add(key, groupItemCollector);
                }
                groupItemCollector.AddDcLink(dcLinkOnId);
            }

            // Recursion only enters non-extensible groups, so the contents of DC link, control
            // electronics and axis groups are not searched.
            foreach (var sg in rootGroup.GetGroups().Where(g => g is not IExtensibleGroup).ToArray())
            {
                CollectDcLinksFromTreeReq(sg, newGroupId);
            }
        }

        private void CreateMultiAxisGroupByDcLink()
        {
            // Each collector receives the same shared lists, and later steps work on whatever
            // remains in _controlElectronicsGroups.
            foreach (var groupItemCollector in _groupItemCollectors.Values)
            {
                groupItemCollector.CreateMultiAxisGroupWithDevices(_controlElectronicsGroups, _24Vdevices);
            }
        }

        private void Collect24vDevicesAndAxesByCeCu()
        {
            // Matches DC-link collectors of CoupledSingleAxis mode and the collectors from the
            // control electronics steps. MultiAxis collectors are skipped.
            var groupItemCollectorsWithCu = _groupItemCollectors.Where(x => x.Key.StartsWith(Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis.ToString())).Select(item => item.Value);
            foreach (var gic in groupItemCollectorsWithCu)
            {
                gic.Collect24vDevicesAndCuaAxesByCeCu(_24Vdevices);
                gic.CreatePowerSupply24VDeviceIfNeeded();
            }
        }

        private void RemoveEmpty24VDevices()
        {
            foreach (var device in _24Vdevices)
            {
                // A device is kept if it has at least one DC link or control unit connection. This
                // runs after Collect24vDevicesAndAxesByCeCu so that connections made there count.
                var lcs = device.GetLogicalConnections(LogicalConnectionGuids.PowerSupply24VDcLinkConnection).ToList();
                lcs.AddRange(device.GetLogicalConnections(LogicalConnectionGuids.PowerSupply24VControlUnit));
                if (lcs.Count == 0)
                {
                    _graph.Remove(device);
                }
            }
        }

        private void MoveRemainingCuDevicesToNewGroup()
        {
            // The guard is required because index 0 is read below.
            if (_controlElectronicsGroups.Count <= 0) return;
            // All leftover groups go into one collector parented under the first group's parent,
            // even when the others sit elsewhere in the tree.
            var groupItemCollector = new GroupItemCollector(_graph, _nameService, _versionWriter, _controlElectronicsGroups[0].GetParent(), Shared.Common.DomainModel.Commons.MultiAxisGroupKind.CoupledSingleAxis);
            foreach (var ceGroup in _controlElectronicsGroups)
            {
                groupItemCollector.AddControlElectronicsGroup(ceGroup);
            }
            groupItemCollector.CreateMultiAxisGroupWithDevices(_controlElectronicsGroups, _24Vdevices);
            var newGroupId = System.Guid.NewGuid().ToString();
            // The CoupledSingleAxis prefix makes this collector eligible for
            // Collect24vDevicesAndAxesByCeCu, which runs next.
            var key = Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis + "_" + newGroupId;
            _groupItemCollectors.Add(key, groupItemCollector);
        }
    }
}

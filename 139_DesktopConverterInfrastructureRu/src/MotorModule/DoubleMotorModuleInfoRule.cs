using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using static Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetExtensions;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
    /// <summary>
    /// Checks the validity of the <see cref="IReadOnlyGraph" />.
    /// </summary>
    public class DoubleMotorModuleInfoRule : IGraphTriggeredRule
    {
        private readonly ISizerGlobalization _globalization;

        public Guid RuleId => Guid.Parse("8ce559a9-1364-4399-9e89-42e2e4112efd");
        /// <summary>
        /// The suffix keeps this rule's name apart from other rules built from the same class name.
        /// </summary>
        public string Name => $"{GetType().Name}_MotorModule";

        public DoubleMotorModuleInfoRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// Checks if the graph change occurs in one of the extensible group a rule is relevant for.
        /// </summary>
        /// <param name="changeSet">The graph change set.</param>
        /// <returns>
        /// <see langword="true"/>, if the graph object is relevant for this rule;
        /// otherwise, <see langword="false"/>
        /// </returns>
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }
            // Renaming an axis group is included because the full-capacity message contains the
            // name of the partner's axis.
            return changeSet.IsDeviceCreated(MotorModuleDeviceType.SizerDeviceTypeId)
                   || changeSet.IsDeviceChanged(MotorModuleDeviceType.SizerDeviceTypeId)
                   || changeSet.AreExtensibleGroupPropertiesChanged<AxisGroupType>("Name")
                   || changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.DoubleMotorModuleConnection)
                   || changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.DoubleMotorModuleConnection)
                   || changeSet.IsLogicalConnectionChanged(LogicalConnectionGuids.DoubleMotorModuleConnection);
        }

        /// <summary>
        /// Determines the affected devices based on the changes in the graph.
        /// </summary>
        /// <param name="graph">The graph containing devices and connections.</param>
        /// <param name="changeSet">The changes made to the graph.</param>
        /// <returns>A distinct collection of affected device IDs.</returns>
        internal List<string> GetAffectedDeviceIds(IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // Devices from every source are collected first, and duplicates are removed later by
            // Id, so a device found through more than one change is handled once.
            var devices = new List<IReadOnlyDevice>();
            // 1. Motor modules created
            devices.AddRange(changeSet.CreatedDevices.Where(x => x.DeviceType.DeviceTypeId.Equals(MotorModuleDeviceType.SizerDeviceTypeId.ToString())));

            // 2. Motor modules changed
            devices.AddRange(changeSet.DeviceChanges.Where(x => x.Device.DeviceType.DeviceTypeId.Equals(MotorModuleDeviceType.SizerDeviceTypeId.ToString())).Select(x => x.Device));

            // 3. Motor modules involved in created connections
            var created = changeSet.CreatedLogicalConnections
                .Where(x => x.ConnectionTypeId.Equals(LogicalConnectionGuids.DoubleMotorModuleConnection))
                .SelectMany(x => new[] { x.Source, x.Target })
                .Cast<IReadOnlyDevice>();
            devices.AddRange(created);

            // 4. Motor modules involved in changed connections
            var changed = changeSet.ChangedLogicalConnections
                .Where(x => x.LogicalConnection.ConnectionTypeId.Equals(LogicalConnectionGuids.DoubleMotorModuleConnection))
                .SelectMany(x => new[] { x.LogicalConnection.Source, x.LogicalConnection.Target })
                .Cast<IReadOnlyDevice>();
            devices.AddRange(changed);

            // 5. Motor modules involved in removed connections
            var removed = changeSet.RemovedLogicalConnections
                .Where(x => x.ConnectionTypeId.Equals(LogicalConnectionGuids.DoubleMotorModuleConnection))
                .SelectMany(x => new[] { x.Source, x.Target })
                .Cast<IReadOnlyDevice>();
            devices.AddRange(removed);

            // 6. Motor modules on axis whose name has changed
            var axisNameChanges = GetAffectedMotorModulesOnAxisNameChange(graph, changeSet);
            devices.AddRange(axisNameChanges);

            // 7. AffectedDeviceIds
            var deviceIds = devices.Select(x => x.Id).Distinct().ToList();
            return deviceIds;
        }

        /// <summary>
        /// Gets a distinct list of motor modules affected by changes to the axis name.
        /// </summary>
        /// <param name="graph">the given graph</param>
        /// <param name="changeSet">the given changeSet</param>
        /// <returns>a list of devices that might be relevant for this rule</returns>
        private IEnumerable<IReadOnlyDevice> GetAffectedMotorModulesOnAxisNameChange(IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            var devices = new List<IReadOnlyDevice>();
            // This checks every group whose "Name" changed, not only axis groups, and keeps the
            // motor modules inside them.
            var axisNameChanges = changeSet.GroupChanges.Where(gc => gc.PropertyName.Equals("Name"))
                .SelectMany(x => x.Group.GetDevices().Where(d => d.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString()))
                .Select(x => x.Id).Distinct();
            foreach (var axisIds in axisNameChanges)
            {
                var motorModule = graph?.GetDevice(axisIds);
                var logicalConnection = motorModule?.GetLogicalConnections()
                    .FirstOrDefault(c => c.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection);
                // Modules without a double connection add nothing; only the two ends of a
                // connection found here are added.
                if (logicalConnection == null) continue;
                {
                    // Both ends are looked up again in the current graph, so an end that is not in
                    // the graph adds a null entry.
                    devices.Add(graph.GetDevice(logicalConnection.Source.Id));
                    devices.Add(graph.GetDevice(logicalConnection.Target.Id));
                }
            }
            return devices;
        }

        /// <summary>
        /// True if device is a full-size motor module
        /// </summary>
        /// <param name="readOnlyDevice">the device to check for</param>
        private static bool IsDoubleMotorModule(IReadOnlyDevice readOnlyDevice)
        {
            if (readOnlyDevice == null)
                return false;

            // A full-size module is reported as double even when it has no connection.
            return MotorModuleArticleHelper.GetMotorModuleType(readOnlyDevice) == MotorModuleType.Double;
        }

        /// <summary>
        /// Applies rule logic.
        /// </summary>
        /// <param name="statusCalculationService">The status calculation service.</param>
        /// <param name="graph">The graph.</param>
        /// <param name="changeSet">The change set.</param>
        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            var distinctDeviceIds = GetAffectedDeviceIds(graph, changeSet);
            // MotorModule B1 has no connection neither before (changeSet) nor after (graph) => do not show
            // MotorModule B2 has no connection after (graph) but had one before (changeSet) => show
            // MotorModule B3,B4 has a connection after (graph) but not before (changeSet) => show
            foreach (var deviceId in distinctDeviceIds)
            {
                var motorModule = graph?.GetDevice(deviceId); // = B2, B3, B4
                var logicalConnection = motorModule?.GetLogicalConnections()
                    .FirstOrDefault(c => c.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection); //= B2:{B2,B3}, B3:{B4}, B4:{B3}
                
                // A module that is full size or has a double connection gets an Info result; every
                // other affected module is reset to Ok, which clears an earlier Info.
                if (IsDoubleMotorModule(motorModule) || logicalConnection != null)
                {
                    var message = "ID_MotorModule_Double_Msg_Half_Capacity";
                    // When there is a target, the message changes from half capacity to full
                    // capacity and names the axis of the target. If the module is itself the
                    // target, the axis of the source is named instead.
                    if (logicalConnection?.Target != null)
                    {
                        var partnerId = logicalConnection.Target.Id == deviceId ? logicalConnection.Source.Id : logicalConnection.Target.Id;
                        var axis = graph.GetDevice(partnerId).GetGroup();
                        // The translated text must contain a {0} placeholder for the axis name.
                        message = string.Format(_globalization.GetTranslatedText("ID_MotorModule_Double_Msg_Full_Capacity", _globalization.GetCurrentCulture(), true), axis.GetName());
                    }

                    // The half-capacity message is passed on as a text id, while the full-capacity
                    // message is already translated.
                    statusCalculationService?.UpdateResult(deviceId, RuleId, new TstCalculationResult("ID_MotorModule_Double_Connection_Title", message, CalculationResultType.Info));
                }
                else
                {
                    statusCalculationService?.UpdateResult(deviceId, RuleId, new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok));
                }
            }
        }
    }
}

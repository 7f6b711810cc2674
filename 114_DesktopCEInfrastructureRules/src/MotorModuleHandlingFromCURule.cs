/*
 * Reports an error status for a control unit when one of its assigned multi-axis axes has no
 * usable motor module. When reacts to changes of motor modules, axis drive type, control-unit-axis
 * connections and combi assignment connections. Then groups the affected control-unit-axis
 * connections by control unit. A control unit is flagged if any of its still-present connections
 * leads to a multi-axis axis that is not combi-internal and whose motor module is missing or has
 * no OrdNmb_Basetype. Each control unit then receives either an error or an empty info result
 * through the status calculation service. The rule reads the graph and never changes it.
 */
using Desktop.Common.Infrastructure.Commons.Attributes;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.CE.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;

namespace Desktop.CE.Infrastructure.Rules
{
    /// <summary>
    /// Evaluated, when changes are made to the axis, control unit or motor module,
    /// which could affect the status of the control unit.
    /// </summary>
    [UsesTranslation]
    [Serializable]
    public sealed class MotorModuleHandlingFromCURule : IGraphTriggeredRule
    {
        /// <inheritdoc />
        public Guid RuleId => Guid.Parse("10BBB96B-156D-4CDF-8BF6-20DDD98ED2CE");

        /// <inheritdoc />
        public string Name => nameof(MotorModuleHandlingFromCURule);

        /// <inheritdoc />
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;

            // Any one of the four checks is enough to run the rule.
            return IsMomoChanged(changeSet) || IsAxisDriveTypeChanged(changeSet) || IsCuChanged(changeSet) || IsCombiAssignmentChanged(changeSet);            
        }

        private static bool IsMomoChanged(GraphChangeSet changeSet)
        {
            // A motor module that is created, removed or has a changed OrdNmb_Basetype counts only
            // when an axis group also changed in the same change set.
            return (changeSet.IsDeviceCreated(MotorModuleDeviceType.SizerDeviceTypeId) ||
                changeSet.IsDeviceRemoved(MotorModuleDeviceType.SizerDeviceTypeId) ||
                changeSet.AreDevicePropertiesChanged(MotorModuleDeviceType.SizerDeviceTypeId, "OrdNmb_Basetype")) && changeSet.IsExtensibleGroupChanged<AxisGroupType>();
        }

        private static bool IsAxisDriveTypeChanged(GraphChangeSet changeSet)
        {
            return changeSet.AreExtensibleGroupPropertiesChanged<AxisGroupType>("AxisDriveType");
        }

        private static bool IsCuChanged(GraphChangeSet changeSet)
        {
            return changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.ControlUnitAxisConnection) 
                   || changeSet.IsLogicalConnectionChanged(LogicalConnectionGuids.ControlUnitAxisConnection)
                   || changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.ControlUnitAxisConnection);
        }

        private static bool IsCombiAssignmentChanged(GraphChangeSet changeSet)
        {
            return changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection) 
                   || changeSet.IsLogicalConnectionChanged(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                   || changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection);
        }

        /// <inheritdoc />
        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // Always true. It is OR-ed into a control unit's flag, so one matching connection
            // marks the unit and later connections cannot clear it.
            var statusOkT = true;

            var affectedConnections = GetAffectedConnections(changeSet, graph);

            // Keys are control unit ids, which are unique because they come from GroupBy, so Add
            // never meets a duplicate.
            var controlUnitsWithResult = new Dictionary<string, bool>(affectedConnections.Count());
            foreach (var affectedConnection in affectedConnections)
            {
                // Every affected control unit starts unflagged and gets a result below even if
                // none of its connections qualifies, so an earlier error is replaced by the empty
                // info result.
                controlUnitsWithResult.Add(affectedConnection.Key, false);

                foreach (var connection in affectedConnection)
                {
                    // A connection counts only if its source device still exists, the source still
                    // lists the connection, the axis is multi-axis with an invalid motor module,
                    // and the axis is not combi-internal.
                    if (graph.GetDevice(connection.Source.Id) != null && IsConnectionBelongsToControlUnit(connection)
                        && HasControlUnitAssignedAxisWithInvalidMotorModule(connection)
                        && !IsCombiInternalAxisChange(connection))
                    {
                        controlUnitsWithResult[affectedConnection.Key] |= statusOkT;
                    }
                }
            }

            foreach (var cuWithResult in controlUnitsWithResult)
            {
                var tstResult = new TstCalculationResult(
                    string.Empty,
                    string.Empty,
                    CalculationResultType.Info);

                if (cuWithResult.Value)
                {
                    // Translation keys for the dimensioning criteria category and the missing
                    // motor module message.
                    tstResult = new TstCalculationResult(
                        "ID_DimensioningCriteria",
                        "ID_CU_Missing_MotorModule",
                        CalculationResultType.Error);
                }

                // A control unit no longer in the graph, such as one listed only through a removed
                // connection, gets no update, and nothing is written without a service.
                if (graph?.GetDevice(cuWithResult.Key) is { } cu && statusCalculationService != null)
                {
                    statusCalculationService.UpdateResult(cu, RuleId, tstResult);
                }
            }
        }

        private IEnumerable<IGrouping<string, ILogicalConnection>> GetAffectedConnections(GraphChangeSet changeSet, IReadOnlyGraph graph)
        {
            // Axis ids come from group changes on axis-type extensible groups. The query is
            // deferred and is evaluated again by Any and by each Contains below.
            var axisIds = changeSet.GroupChanges.Where(gc => gc.Group != null)
                .Select(gc => gc.Group)
                .OfType<IReadOnlyExtensibleGroup>()
                .Where(eg => eg.Type is AxisGroupType)
                .Select(eg => eg.Id);

            var allExistingCusWithAssignedAxes = Enumerable.Empty<ILogicalConnection>();
            // Only when an axis changed are every control unit's connections to those axes
            // gathered, so a control unit is rechecked when an axis it already holds changes.
            if (axisIds.Any())
            {
                var controlUnitDeviceTypeId = ControlUnitDeviceType.SizerDeviceTypeId.ToString();
                allExistingCusWithAssignedAxes = graph.GetDevices()
                    .Where(d => d.DeviceType.DeviceTypeId == controlUnitDeviceTypeId)
                    .SelectMany(cu => cu.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection))
                    .Where(lc => axisIds.Contains(lc.Target.Id));
            }

            var createdCusOrCusWIthAssignedAxis = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection);
            var removedCus = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection);

            // Created or removed connections whose control unit still exists are widened to all of
            // that unit's axis connections, so the whole control unit is rechecked. The removed
            // connections are then added back, so a control unit that lost its last axis still
            // gets a key.
            var controlUnits = removedCus.Union(createdCusOrCusWIthAssignedAxis)
                .Where(lc => graph.GetDevice(lc.Source.Id) != null)
                .SelectMany(lc => lc.Source.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection))
                .Union(removedCus);

            // Each group holds the connections of one control unit, keyed by the connection source
            // id.
            return allExistingCusWithAssignedAxes.Union(controlUnits).GroupBy(c => c.Source.Id);
        }

        private bool IsConnectionBelongsToControlUnit(ILogicalConnection connection)
        {
            // Compared with LogicalConnectionEqualityComparer, so a connection that its source no
            // longer lists does not count.
            return connection.Source.GetLogicalConnections().Contains(connection, new LogicalConnectionEqualityComparer());
        }

        private static IReadOnlyExtensibleGroup GetAssignedAxis(ILogicalConnection connection)
        {
            // The axis may sit at either end of the connection; the result is null when neither
            // end is an extensible group.
            IReadOnlyExtensibleGroup axis = connection.Source as IReadOnlyExtensibleGroup;
            if (axis == null)
                axis = connection.Target as IReadOnlyExtensibleGroup;

            return axis;
        }

        private bool IsCombiInternalAxisChange(ILogicalConnection connection)
        {
            bool isChangeForCombiInternalAxis = false;

            IReadOnlyExtensibleGroup axis = GetAssignedAxis(connection);

            // Only multi-axis axes are checked; any other axis is never treated as combi-internal.
            if (axis != null && IsMultiAxis(axis))
            {
                // Each combi assignment connection's CombiAssignmentSlot string is read as JSON,
                // and a single slot with an internal type is enough.
                isChangeForCombiInternalAxis = new LogicalConnectionWrapper(axis, LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                    .GetConnections()
                    .Select(c => c.RestoreString("CombiAssignmentSlot"))
                    .Select(s => JsonConvert.DeserializeObject<CombiAssignmentSlot>(s))
                    .Any(x => x.Type.IsInternal());
            }

            return isChangeForCombiInternalAxis;
        }

        private bool HasControlUnitAssignedAxisWithInvalidMotorModule(ILogicalConnection connection)
        {
            IReadOnlyExtensibleGroup axis = GetAssignedAxis(connection);

            if (axis != null && IsMultiAxis(axis))
            {
                var axisDevices = axis.GetDevices();
                // SingleOrDefault yields null when the axis has no motor module device and throws
                // when it holds more than one.
                var motorModule = axisDevices.SingleOrDefault(x => x.DeviceType.DeviceTypeId == MotorModuleDeviceType.SizerDeviceTypeId.ToString());

                if (IsInvalidMotorModule(motorModule))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsMultiAxis(IReadOnlyExtensibleGroup axis)
        {
            return axis.RestoreEnum<AxisDriveType>("AxisDriveType") == AxisDriveType.MultiAxis;
        }

        private bool IsInvalidMotorModule(IReadOnlyDevice motorModule)
        {
            // A missing motor module, or one with a null or empty OrdNmb_Basetype, is invalid.
            return motorModule == null || string.IsNullOrEmpty(motorModule.RestoreString("OrdNmb_Basetype"));
        }
    }
}

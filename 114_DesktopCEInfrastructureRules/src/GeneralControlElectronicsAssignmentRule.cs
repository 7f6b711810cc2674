/*
 * Maintains a per-control-unit status entry that warns when a control unit has no axis and no line
 * module assigned. When reacts to new control unit devices and to added or removed
 * control-unit-to-axis and control-unit-to-line-module connections. Then collects the control
 * units touched by those changes. For each one it writes a success or a warning result into the
 * status calculation service under this rule's fixed id.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Cyravex.Plugin;
using System.Linq;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;

namespace Desktop.CE.Infrastructure.Rules
{
    public class GeneralControlElectronicsAssignmentRule : IGraphTriggeredRule
    {
        /// <summary>
        /// Parsed from a constant on every access, so every result from this rule is reported under
        /// the same id.
        /// </summary>
        public Guid RuleId => Guid.Parse("6C3AE50A-66F1-11E7-9598-0800200C9A66");

        public string Name => GetType().Name;

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;

            // Any one of these changes is enough. Removing a control unit device is not itself a
            // trigger.
            return changeSet.IsDeviceCreated(ControlUnitDeviceType.SizerDeviceTypeId) ||
                   changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.ControlUnitAxisConnection) ||
                   changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.ControlUnitAxisConnection) ||
                   changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.ControlUnitLineModuleConnection) ||
                   changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids.ControlUnitLineModuleConnection);
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph,
            GraphChangeSet changeSet)
        {
            var affectedControlUnits = GetAffectedControlUntis(changeSet);

            foreach (var cu in affectedControlUnits)
            {
                // Each control unit starts as a success and becomes a warning only when it has
                // neither kind of connection. For example, one axis connection and zero line
                // module connections still gives success.
                var result = new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Success);

                var cuWithLineModuleWrapper =
                    new LogicalConnectionWrapper(cu, LogicalConnectionGuids.ControlUnitLineModuleConnection);

                var cuWithAxisWrapper =
                    new LogicalConnectionWrapper(cu, LogicalConnectionGuids.ControlUnitAxisConnection);

                if (!cuWithAxisWrapper.HasConnections() && !cuWithLineModuleWrapper.HasConnections())
                {
                    // The warning carries resource key names obtained with nameof, not translated
                    // texts.
                    result = new TstCalculationResult(nameof(Shared.Common.UI.Resources.UITexts.ID_DimensioningCriteria),
                        nameof(Shared.Common.UI.Resources.UITexts.ID_ControlUnit_NoAssignedAxis_Warningg_Message),
                        CalculationResultType.Warning);
                }

                // Without a status service the result is computed but not stored anywhere.
                if (statusCalculationService != null)
                {
                    statusCalculationService.UpdateResult(cu.Id, RuleId, result);
                }
            }
        }

        /// <summary>
        /// Connection sources are taken as the control units, so these connection types are
        /// expected to start at the control unit. Union removes duplicates by default equality, so
        /// a control unit with several changed connections is evaluated once. Except then drops
        /// control units deleted in the same change set, so no status is written for them.
        /// </summary>
        private IEnumerable<IReadOnlyAccessor> GetAffectedControlUntis(GraphChangeSet changeSet)
        {
            var createdConnectionEnds = changeSet.CreatedLogicalConnections
                .Where(IsConnectionModified)
                .Select(lc => lc.Source);

            var removedConnectionEnds = changeSet.RemovedLogicalConnections
                .Where(IsConnectionModified)
                .Select(lc => lc.Source);

            // Device types are compared by the string form of the id.
            var sizerDeviceTypeId = ControlUnitDeviceType.SizerDeviceTypeId.ToString();

            var createdControlUnits = changeSet.CreatedDevices
                .Where(cd => cd.DeviceType.DeviceTypeId == sizerDeviceTypeId);

            var removedControlUnits = changeSet
                .RemovedDevices
                .Where(rd => rd.Device.DeviceType.DeviceTypeId == sizerDeviceTypeId)
                .Select(rd => rd.Device);

            return
                createdConnectionEnds
                    .Union(removedConnectionEnds)
                    .Union(createdControlUnits)
                    .Except(removedControlUnits);
        }

        /// <summary>
        /// Matches by connection type only. Whether the connection was created or removed follows
        /// from which change-set list it came from.
        /// </summary>
        private bool IsConnectionModified(ILogicalConnection connection)
        {
            return connection.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection ||
                   connection.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection;
        }
    }
}

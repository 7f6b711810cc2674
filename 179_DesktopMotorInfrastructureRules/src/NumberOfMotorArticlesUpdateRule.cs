/*
 * Keeps the article quantities of an axis's rotary motor device in step with the axis's motor
 * count. When reacts to group changes on properties whose names start with NumberOfMotors. Then
 * handles each affected group: it finds the group's rotary motor device, updates its article
 * quantities through a graph writer, and refreshes the drive train networks with the same count.
 * The refresh runs only if the quantity update changed something.
 */
using System;
using System.Linq;

using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;

namespace Desktop.Motor.Infrastructure.Rules
{
    public class NumberOfMotorArticlesUpdateRule : IGraphManipulationRule
    {
        public string Name => GetType().Name;

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet is null)
                return false;

            // StartsWith matches any property name that begins with NumberOfMotors, not just the
            // exact name. A null change set never triggers the rule.
            return changeSet.GroupChanges.Any(change => change.PropertyName.StartsWith("NumberOfMotors"));
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            if (changeSet is null)
                return;

            // ToList snapshots the groups before any graph writes happen. A group appears once per
            // matching change, so several matching changes on one group handle it several times.
            foreach (var group in changeSet.GroupChanges.Where(change => change.PropertyName.StartsWith("NumberOfMotors"))
                                                        .Select(change => change.Group)
                                                        .ToList()
                                                        )
            {
                HandleAffectedAxis(graph, group);
            }
        }

        private void HandleAffectedAxis(IGraph graph, IReadOnlyGroup axis)
        {
            // Axes whose MotorSolution is invalid are left untouched.
            if (axis.RestoreEnum<MotorSolution>("MotorSolution") == MotorSolution.MotorSolutionInvalid)
                return;

            // Only the first device of rotary motor type is updated, found by comparing type id
            // strings. An axis without such a device is skipped.
            var driveDevice = axis?.GetDevices().FirstOrDefault(x => x.DeviceType.DeviceTypeId ==
                                                                          Motor.PlugIn.Types.RotaryMotorDeviceType.SizerDeviceTypeId.ToString());
            if (driveDevice is null)
                return;

            var driveDeviceWriter = graph.GetWriter(driveDevice);

            // An unset motor count falls back to 1, so a group without NumberOfMotors updates
            // quantities for a single motor.
            var motorInAxis = axis.RestoreInt("NumberOfMotors") ?? 1;

            var updated = Motor.PlugIn.Types.MotorInGroupDriveArticleUpdater.UpdateArticleQuantities(driveDeviceWriter,
                                                                                                      motorInAxis);
            // Networks are rebuilt only when the updater reports a change, so unchanged quantities
            // cause no drive train work.
            if (updated)
            {
                var axisIsDriveTrainConfiguration = 
                    Motor.PlugIn.Types.DriveTrainNetworkHelper.IsDriveTrainConfigured(driveDevice);

                // The drive train flag and ATEX label are read from the device and passed,
                // together with the motor count, to the network update.
                var atexLabel = Motor.PlugIn.Types.DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(driveDevice);
                Motor.PlugIn.Types.DriveTrainNetworkHelper.UpdateDriveTrainNetworks(graph, 
                                                                                    driveDeviceWriter, 
                                                                                    axisIsDriveTrainConfiguration, 
                                                                                    atexLabel, 
                                                                                    motorInAxis);
            }
        }
    }
}

/*
 * Upgrades a project graph by one format step in three passes over the same graph. Terminal
 * adapters swap their stored 24 V supply id for a logical connection, geared rotary motors drop a
 * planetary gearbox requirement, and axis groups have their stored axis type renumbered from the
 * old enum into AxisType. The terminal adapter pass relies on the previous step having removed
 * adapters whose supply id names no device.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System;
using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigratorFromVersion2022_10_ToVersion2022_11 : IMigrationStep
    {
        /// <summary>
        /// Key of the terminal adapter property that this step turns into a logical connection and
        /// then deletes.
        /// </summary>
        private const string PowerSupply24VId = "PowerSupply24VId";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            MigratePowerSupplyTerminalAdapters(graph);
            MigratePlanetaryGearboxes(graph);
            MigrateAxisTypes(graph);
        }

        /// <summary>
        /// Deletes RequiredGearboxType only when it is Planetary and IsGeared is stored as true; a
        /// missing flag or another gearbox type leaves the motor unchanged.
        /// </summary>
        private void MigratePlanetaryGearboxes(IGraph graph)
        {
            var rotaryMotors = graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
            foreach (var rotarymotor in rotaryMotors)
            {
                var isGeared = rotarymotor.RestoreBool("IsGeared");
                var requiredGearboxType = rotarymotor.RestoreEnum<GearboxType>("RequiredGearboxType");
                if (requiredGearboxType.HasValue && requiredGearboxType == GearboxType.Planetary && isGeared.HasValue && isGeared.Value)
                {
                    rotarymotor.DeleteEnum("RequiredGearboxType");
                }
            }
        }

        /// <summary>
        /// For each terminal adapter, connects the device named by PowerSupply24VId to the adapter
        /// container with the terminal adapter connection type. It then deletes the id, so the
        /// connection is the only record of the link.
        /// </summary>
        private static void MigratePowerSupplyTerminalAdapters(IGraph graph)
        {
            var dclinks = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance());

            foreach (var dcLink in dclinks.ToArray())
            {
                var terminalAdapters = dcLink.GetContainers().Where(x => x.ContainerType == "TerminalAdapter");
                foreach (var container in terminalAdapters)
                {
                    var deviceId = container.RestoreString(PowerSupply24VId);
                    new LogicalConnectionWrapper(graph.GetDevice(deviceId), LogicalConnectionGuids.PowerSupply24VTerminalAdapter)
                        .Connect(graph, container.Id);
                    container.DeleteString(PowerSupply24VId);
                }
            }
        }

        /// <summary>
        /// Rewrites each axis group's AxisType by reading it as OldAxisType and storing the mapped
        /// AxisType; groups with no stored axis type are skipped.
        /// </summary>
        private static void MigrateAxisTypes(IGraph graph)
        {
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());

            foreach (var axisGroup in axisGroups.ToArray())
            {
                var axisType = axisGroup.RestoreEnum<OldAxisType>("AxisType");
                if (axisType != null)
                {
                    axisGroup.StoreEnum("AxisType", ParseAxisType(axisType.Value));
                }

            }
        }

        /// <summary>
        /// No finalization work is needed for this step.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
        }

        /// <summary>
        /// Maps old axis kinds to new ones; for example, stored MainAxis (14) becomes
        /// NcInterpolationSpindle, and any value without its own case falls back to
        /// PlcS71500SpeedAxis.
        /// </summary>
        private static AxisType ParseAxisType(OldAxisType axisType)
        {
            return axisType switch
            {
                OldAxisType.Rotation => AxisType.PlcS71500SpeedAxis,
                OldAxisType.Position => AxisType.PlcS71500PositionAxis,
                OldAxisType.Synchronization => AxisType.PlcS71500SynchronousAxis,
                OldAxisType.FeedAxis => AxisType.NcInterpolationAxis,
                OldAxisType.ExternalPlcAuxiliaryAxis => AxisType.ExternalPlcAuxiliaryAxis,
                OldAxisType.MainAxis => AxisType.NcInterpolationSpindle,
                OldAxisType.NcPositionAxis => AxisType.NcPositionAxis,
                OldAxisType.NcAuxiliarySpindle => AxisType.NcAuxiliarySpindle,
                _ => AxisType.PlcS71500SpeedAxis
            };
        }

        /// <summary>
        /// Old axis type numbering through which stored values are read; numbers between the listed
        /// members have no case and take the default in ParseAxisType.
        /// </summary>
        private enum OldAxisType
        {
            Rotation = 0,
            Position = 1,
            Synchronization = 2,
            FeedAxis = 12,
            ExternalPlcAuxiliaryAxis = 13,
            MainAxis = 14,
            NcPositionAxis = 16,
            NcAuxiliarySpindle = 17
        }
    }
}

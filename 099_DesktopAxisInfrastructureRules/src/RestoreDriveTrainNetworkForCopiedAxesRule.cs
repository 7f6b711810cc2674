using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using System.Linq;

namespace Desktop.Axis.Infrastructure.Rules
{
    /// <summary>
    /// After axis groups are copied, reconnects the drive-train networks of each copied rotary
    /// motor from the configuration that came along with the copy.
    /// </summary>
    public class RestoreDriveTrainNetworkForCopiedAxesRule : IGraphManipulationRule
    {
        public string Name
        {
            get { return GetType().Name; }
        }

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;

            // Only handle copy operations, not manual creation
            if (changeSet.ChangeReason == GraphChangeReason.FileNew)
                return false;

            // Check if any axis groups were created
            var axisGroups = changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
                                     .Where(g => g.Type is AxisGroupType);

            return axisGroups.Any();
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return;

            var axisGroups = changeSet.CreatedGroups.OfType<IReadOnlyExtensibleGroup>()
                                     .Where(g => g.Type is AxisGroupType)
                                     .ToList();

            foreach (var axisGroup in axisGroups)
            {
                RestoreDriveTrainNetworkForCopiedAxis(graph, axisGroup);
            }
        }

        /// <summary>
        /// Only the first rotary motor in the group is handled; groups holding only an alien motor
        /// or no motor are skipped.
        /// </summary>
        private void RestoreDriveTrainNetworkForCopiedAxis(IGraph graph, IReadOnlyExtensibleGroup axisGroup)
        {
            // Find the rotary motor device within the axis group
            var motor = axisGroup.GetDevices()
                                .FirstOrDefault(x => x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.SizerDeviceTypeId.ToString());

            if (motor != null)
            {
                // Check if the DriveTrainConfigType property was properly copied
                var isDriveTrainConfigured = DriveTrainNetworkHelper.IsDriveTrainConfigured(motor);

                // Extract ATEX label from the already restored configuration
                var driveTrainAtexlabel = DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(motor);

                // Get a writable device to update the networks
                IDevice writableMotor = graph.GetWriter(motor);

                // Get number of motors from the axis group (copied property)
                var numberOfMotors = axisGroup.RestoreInt("NumberOfMotors") ?? 1;

                // Restore the DriveTrain network connections for the copied axis
                DriveTrainNetworkHelper.UpdateDriveTrainNetworks(
                    graph, 
                    writableMotor, 
                    isDriveTrainConfigured, 
                    driveTrainAtexlabel,
                    numberOfMotors);
            }
        }
    }
}

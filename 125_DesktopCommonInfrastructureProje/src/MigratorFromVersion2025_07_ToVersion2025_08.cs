/*
 * Removes the IsSimpleLoadChecked property from every frequency converter and motor module device
 * in the graph. No other data changes, and DoFinalizeMigration does nothing.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System.Linq;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2025_07_ToVersion2025_08 : IMigrationStep
    {
        /// <summary>
        /// The property name is removed, not a flag value.
        /// </summary>
        private const string IsSimpleLoadChecked = "IsSimpleLoadChecked";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));

            RemoveIsSimpleLoadCheckedFromConverters(graph);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
        }

        private void RemoveIsSimpleLoadCheckedFromConverters(IGraph graph)
        {
            // Devices are selected by comparing their device type with the two type instances.
            var converters = graph.GetDevices().Where(device =>
                device.DeviceType.Equals(FrequencyConverterDeviceType.GetInstance()) ||
                device.DeviceType.Equals(MotorModuleDeviceType.GetInstance()));

            // Remove all property values
            foreach (var converter in converters)
            {
                // Called on each matching device without first checking whether the property
                // exists.
                converter.RemoveProperty(IsSimpleLoadChecked);
            }
        }
    }
}

/*
 * Keeps a line module's stored name prefixed with its parallel connection count, such as "3x ".
 * When accepts change sets with a line module change to one of the two watched properties. Then
 * applies the same filter, looks each changed device up in the graph by id, and rewrites its name
 * through UpdateParallelLineModuleName, which has CreateParallelLineModuleName build the new
 * string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// Graph manipulation rule to update the name of the parallel line module based on the count of parallel connections.
    /// </summary>
    public class LineModuleParallelDeviceNameSetterRule : IGraphManipulationRule
    {
        /// <summary>
        /// These are matched against change entries exactly as spelled, so the "Connenctions"
        /// spelling has to match the property name the change set reports.
        /// </summary>
        private readonly string[] _propertyNames = { "Name", "NumberOfParallelConnenctions" };
        
        public string Name => nameof(LineModuleParallelDeviceNameSetterRule);

        public bool When(GraphChangeSet changeSet)
        {
            // A null change set never triggers the rule.
            return changeSet != null && changeSet.DeviceChanges.Any(x =>
                x.Device.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString() && _propertyNames.Contains(x.PropertyName));
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            if (graph == null || changeSet == null)
            {
                return;
            }

            foreach (var deviceChange in changeSet.DeviceChanges.Where(x =>
                x.Device.DeviceType.DeviceTypeId == LineModuleDeviceType.SizerDeviceTypeId.ToString() && _propertyNames.Contains(x.PropertyName)))
            {
                // The device is fetched from the graph so the name is stored on the graph's
                // device. A null lookup is skipped inside UpdateParallelLineModuleName.
                var lineModuleDevice = graph.GetDevice(deviceChange.Device.Id);
                UpdateParallelLineModuleName(lineModuleDevice);
            }
        }

        /// <summary>
        /// Evaluates the name of given device based on the number of parallel connections.
        /// </summary>
        /// <param name="device"></param>
        private void UpdateParallelLineModuleName(IDevice device)
        {
            if (device == null)
            {
                return;
            }

            var currentDeviceName = device.GetName();
            // A missing count is treated as 1, which produces a name without a prefix.
            var numberOfParallelConnections = device.RestoreInt(LineModuleValidationKey.NumberOfParallelConnenctions) ?? 1;
            var deviceName = CreateParallelLineModuleName(currentDeviceName, numberOfParallelConnections);
            // Nothing is stored when the name already has the right form.
            if (deviceName.Equals(currentDeviceName))
            {
                return;
            }

            device.StoreString(ConverterPersistencyKeys.DevicePropertyContainerKey.DeviceName, deviceName);
        }

        /// <summary>
        /// Creates a line module device name based on the number of parallel connections.
        /// </summary>
        /// <param name="currentDeviceName"></param>
        /// <param name="numberOfParallelConnections"></param>
        /// <returns></returns>
        private string CreateParallelLineModuleName(string currentDeviceName, int numberOfParallelConnections)
        {
            // Strips every leading run of digits followed by "x" and optional spaces, so repeated
            // prefixes are removed too. For example, "2x ALM" with a count of 3 becomes "ALM",
            // then "3x ALM". With a count of 1, 0 or less, the bare "ALM" is returned.
            var currentDeviceBaseName = Regex.Replace(currentDeviceName, @"^(\d+x *)*", "");
            if (numberOfParallelConnections > 1)
            {
                currentDeviceBaseName = $"{numberOfParallelConnections}x {currentDeviceBaseName}";
            }
            return currentDeviceBaseName;
        }
    }
}

/*
 * Removes cable containers from axis groups when a motor or a converter-type device is removed
 * from the graph. When checks the change set for a removed rotary or alien motor, or for a removed
 * frequency converter, motor module or drive system. Then collects the group ids of those devices
 * into one set per kind and scans each group's containers. For every such group, power, brake,
 * signal and temperature containers are queued for removal. For converter-type removals, the first
 * and second machine encoder containers are queued as well.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    [DebuggerDisplay("{Name}")]
    public class DeleteCablesIfConnectedDeviceWasDeletedRule : IGraphManipulationRule
    {
        public string Name => GetType().Name;

        public bool When(GraphChangeSet changeSet)
        {
            // GetInstance is called for every device checked, and devices are compared by their
            // device type id.
            var motorRemoved = changeSet.RemovedDevices.Any(x => x.Device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId || x.Device.DeviceType.DeviceTypeId == AlienMotorDeviceType.GetInstance().DeviceTypeId);
            var converterRemoved = changeSet.RemovedDevices.Any(x => x.Device.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.GetInstance().DeviceTypeId || 
                                                                    x.Device.DeviceType.DeviceTypeId == MotorModuleDeviceType.GetInstance().DeviceTypeId ||
                                                                    x.Device.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId);
            return motorRemoved || converterRemoved;
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            var relevantAxisIds2Check = new HashSet<string>(); // if a motor was removed, we need to check the cables of the relevant axis
            var relevantAxisIds2Check4Convs = new HashSet<string>(); // if a converter was removed, we need to check the cables of the relevant axis
            // Devices without a group, or whose group id is null or empty, are skipped.
            foreach (var removedDevice in changeSet.RemovedDevices)
            {
                if (removedDevice.Device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId ||
                    removedDevice.Device.DeviceType.DeviceTypeId == AlienMotorDeviceType.GetInstance().DeviceTypeId)
                {
                    if (!string.IsNullOrEmpty(removedDevice.Group?.Id))
                    {
                        relevantAxisIds2Check.Add(removedDevice.Group.Id);
                    }
                }
                else if (removedDevice.Device.DeviceType.DeviceTypeId == FrequencyConverterDeviceType.GetInstance().DeviceTypeId ||
                         removedDevice.Device.DeviceType.DeviceTypeId == MotorModuleDeviceType.GetInstance().DeviceTypeId ||
                         removedDevice.Device.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId)
                {
                    if (!string.IsNullOrEmpty(removedDevice.Group?.Id))
                    {
                        relevantAxisIds2Check4Convs.Add(removedDevice.Group.Id);
                    }
                }
            }

            var cables2BeRemoved = new List<(IExtensibleGroup axis, IReadOnlyArticleContainer cableContainer)>();

            // Motor groups are scanned with the encoder containers kept; converter groups are
            // scanned with them included.
            foreach (var relevantAxisId in relevantAxisIds2Check)
            {
                FindCablesToRemoveInAxis(graph, relevantAxisId, cables2BeRemoved, true);
            }
            foreach (var relevantAxisId in relevantAxisIds2Check4Convs)
            {
                FindCablesToRemoveInAxis(graph, relevantAxisId, cables2BeRemoved, false);
            }

            // Removal waits until all groups are scanned, so no group's container list changes
            // while it is being enumerated.
            foreach (var cable2Remove in cables2BeRemoved)
            {
                var axis = cable2Remove.axis;
                var connCableContainerBtr = cable2Remove.cableContainer;
                axis.Remove(connCableContainerBtr);
            }
        }

        /// <summary>
        /// Appends to the list passed in and removes nothing itself. Container types are matched by
        /// exact string. A group id not found in the graph gives null, and nothing is queued for
        /// it.
        /// </summary>
        private void FindCablesToRemoveInAxis(IGraph graph, string relevantAxisId, List<(IExtensibleGroup axis, IReadOnlyArticleContainer cableContainer)> cables2BeRemoved, bool wasMotorDeleted)
        {
            var groupWithRemovedDevice = graph.GetExtensibleGroup(relevantAxisId);
            var containers = groupWithRemovedDevice?.GetContainers();
            if (containers != null)
            {
                foreach (var container in containers)
                {
                    if (container.ContainerType == "PowerConnection")
                    {
                        cables2BeRemoved.Add((groupWithRemovedDevice, container));
                    }

                    if (container.ContainerType == "BrakeConnection")
                    {
                        cables2BeRemoved.Add((groupWithRemovedDevice, container));
                    }

                    if (container.ContainerType == "SignalConnection")
                    {
                        cables2BeRemoved.Add((groupWithRemovedDevice, container));
                    }

                    if (container.ContainerType == "TemperatureConnection")
                    {
                        cables2BeRemoved.Add((groupWithRemovedDevice, container));
                    }

                    // Encoder containers are queued only when a converter-type device was removed;
                    // a motor removal leaves them in the group.
                    if (!wasMotorDeleted)
                    {
                        if (container.ContainerType == "FirstMachineEncoderConnection")
                        {
                            cables2BeRemoved.Add((groupWithRemovedDevice, container));
                        }

                        if (container.ContainerType == "SecondMachineEncoderConnection")
                        {
                            cables2BeRemoved.Add((groupWithRemovedDevice, container));
                        }
                    }
                }
            }
        }
    }
}

/*
 * Removes newly created devices of the types this rule watches when they did not land inside an
 * axis group or a load container group. When only reports whether the change set created at least
 * one watched device. Then goes over the same created devices, looks up each one's group as an
 * extensible group in the graph, and collects every device whose group is missing, has no id, is
 * not found, or is of another type. The collected devices are removed from the graph only after
 * the scan over the change set has finished.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;

namespace Desktop.Axis.Infrastructure.Rules
{
    [DebuggerDisplay("{Name}")]
    public class AvoidDevicesOutsideAxisRule : IGraphManipulationRule, IRuleBase
    {
        /// <summary>
        /// Device type ids this rule watches; created devices of any other type are never checked
        /// or removed.
        /// </summary>
        private readonly HashSet<string> _allowedDeviceTypeIds;

        public string Name
        {
            get
            {
                return this.GetType().Name;
            }
        }

        public AvoidDevicesOutsideAxisRule()
        {
            // Filled once per instance from twelve device type singletons, so the lookup per
            // device is a single set membership test.
            this._allowedDeviceTypeIds = new HashSet<string>
            {
                RotaryMotorDeviceType.GetInstance().DeviceTypeId,
                DriveSystemDeviceType.GetInstance().DeviceTypeId,
                AlienMotorDeviceType.GetInstance().DeviceTypeId,
                FrequencyConverterDeviceType.GetInstance().DeviceTypeId,
                MotorModuleDeviceType.GetInstance().DeviceTypeId,
                MotionProfileDeviceType.GetInstance().DeviceTypeId,
                LoadCycleDeviceType.GetInstance().DeviceTypeId,
                SpindleWithLoadPointsDeviceType.GetInstance().DeviceTypeId,
                LoadCycleImportDeviceType.GetInstance().DeviceTypeId,
                MechanicalDataDeviceType.GetInstance().DeviceTypeId,
                ConstantLoadDeviceType.GetInstance().DeviceTypeId,
                LoadCharacteristicDeviceType.GetInstance().DeviceTypeId
            };
        }

        /// <inheritdoc />
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                throw new ArgumentNullException("changeSet");
            }

            // Any stops at the first watched device, and an empty CreatedDevices gives false.
            return changeSet.CreatedDevices.Any(x => DeviceTypeIdIsSizerDeviceTypeIdRelevantForAxis(x.DeviceType.DeviceTypeId));
        }

        /// <inheritdoc />
        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            if (changeSet == null)
            {
                throw new ArgumentNullException("changeSet");
            }

            List<IReadOnlyDevice> devicesToRemove = new List<IReadOnlyDevice>();
            ISet<IReadOnlyGroup> groups = new HashSet<IReadOnlyGroup>();
            foreach (IReadOnlyDevice item in changeSet.CreatedDevices)
            {
                if (DeviceTypeIdIsSizerDeviceTypeIdRelevantForAxis(item.DeviceType.DeviceTypeId))
                {
                    IReadOnlyGroup group = item.GetGroup();
                    groups.Add(group);
                    // A device with no group, or with a group lacking an id, skips the graph
                    // lookup and goes to the removal branch below.
                    IReadOnlyExtensibleGroup readOnlyExtensibleGroup = ((object)group == null || group.Id == null) ? null : graph.GetExtensibleGroup(group?.Id);
                    if (readOnlyExtensibleGroup != null)
                    {
                        // Compared by reference against the two group type singletons; a watched
                        // device inside any other extensible group type is removed.
                        if (readOnlyExtensibleGroup.Type != AxisGroupType.GetInstance() && readOnlyExtensibleGroup.Type != Desktop.Load.PlugIn.Types.LoadContainerGroup.LoadContainerGroupType.GetInstance())
                        {
                            devicesToRemove.Add(item);
                        }
                    }
                    else
                    {
                        devicesToRemove.Add(item);
                    }
                }
            }

            foreach (IReadOnlyDevice deviceToRemove in devicesToRemove)
            {
                // Each device is removed through its own call with a one-element array.
                graph.Remove(new IReadOnlyDevice[1] { deviceToRemove });
            }
        }

        private bool DeviceTypeIdIsSizerDeviceTypeIdRelevantForAxis(string deviceTypeId)
        {
            return this._allowedDeviceTypeIds.Contains(deviceTypeId);
        }
    }
}

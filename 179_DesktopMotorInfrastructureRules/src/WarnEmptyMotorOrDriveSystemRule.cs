/*
 * Gives each rotary motor and drive system device a warning when it has no selected base-type
 * order number, and an Ok result otherwise. When fires on a null change set, on newly created
 * devices of either type, or on changes to their order number or short options properties. Then
 * collects the affected devices into two sets and reads each device's raw order number through
 * read-only persistence over the graph. It posts one result per device to the status calculation
 * service under this rule's RuleId.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.Infrastructure.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;


namespace Desktop.Motor.Infrastructure.Rules
{
    [DebuggerDisplay("{Name}")]
    public sealed class WarnEmptyMotorOrDriveSystemRule : IGraphTriggeredRule
    {
        public string Name => GetType().Name;

        /// <summary>
        /// Every result posted by Then uses this fixed id together with the device id.
        /// </summary>
        public Guid RuleId => Guid.Parse("66e86ef3-d3ae-48a8-bfb8-ba7f38b29984");

        public bool When(GraphChangeSet changeSet)
        {
            // A null change set is treated as a full evaluation, so the rule runs and Then scans
            // every device in the graph.
            if(changeSet is null)
            {
                return true;
            }

            // Device types are matched by comparing the DeviceTypeId of each created device with
            // those of the two device type singletons.
            var triggerOnNewDevice = changeSet.CreatedDevices.Any(change => change.DeviceType.DeviceTypeId == 
                                                                      Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId ||
                                                                      change.DeviceType.DeviceTypeId ==
                                                                      Motor.PlugIn.Types.DriveSystemDeviceType.GetInstance().DeviceTypeId);
            // Only order number and short options changes trigger the rule. Other property changes
            // on motors or drive systems are ignored.
            var triggerOnDeviceUpdate = changeSet.DeviceChanges.Any(change => (
                                                                       //Motor
                                                                       change.Device.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId ||
                                                                    
                                                                       //Drive System
                                                                       change.Device.DeviceType.DeviceTypeId ==
                                                                       Motor.PlugIn.Types.DriveSystemDeviceType.GetInstance().DeviceTypeId) &&

                                                                       (change.PropertyName == "DataIdOrderNumberBaseType" ||
                                                                        change.PropertyName == "DataIdShortOptionsBaseType"));

            return triggerOnNewDevice || triggerOnDeviceUpdate;
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // The sets hold each device once, so a device that is both created and changed in one
            // change set gets a single result.
            ISet<IReadOnlyDevice> devicesMotorOrdNo = new HashSet<IReadOnlyDevice>();
            ISet<IReadOnlyDevice> devicesDriveSysOrdNo = new HashSet<IReadOnlyDevice>();

            if(changeSet is null)
            {
                // With no change set, every device in the graph is sorted into the motor set or
                // the drive system set by its type id.
                foreach (var dev in graph.GetDevices())
                {
                    if (dev.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId /*Motor*/)
                    {
                        devicesMotorOrdNo.Add(dev);
                    }

                    if (dev.DeviceType.DeviceTypeId == Motor.PlugIn.Types.DriveSystemDeviceType.GetInstance().DeviceTypeId /*Drive System*/)
                    {
                        devicesDriveSysOrdNo.Add(dev);
                    }
                }
            }
            else
            {
                foreach (var dev in changeSet.CreatedDevices)
                {
                    if (dev.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId /*Motor*/)
                    {
                        devicesMotorOrdNo.Add(dev);
                    }

                    if (dev.DeviceType.DeviceTypeId == Motor.PlugIn.Types.DriveSystemDeviceType.GetInstance().DeviceTypeId /*Drive System*/)
                    {
                        devicesDriveSysOrdNo.Add(dev);
                    }
                }

                foreach (var change in changeSet.DeviceChanges)
                {
                    if (change.Device.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId /*Motor*/)
                    {
                        // This is the same property filter as in When, so only the changes that
                        // can trigger the rule add devices here.
                        if (change.PropertyName == "DataIdOrderNumberBaseType" || change.PropertyName == "DataIdShortOptionsBaseType")
                        {
                            devicesMotorOrdNo.Add(change.Device);
                        }
                    }
                    if (change.Device.DeviceType.DeviceTypeId == Motor.PlugIn.Types.DriveSystemDeviceType.GetInstance().DeviceTypeId /*Drive System*/)
                    {
                        if (change.PropertyName == "DataIdOrderNumberBaseType" || change.PropertyName == "DataIdShortOptionsBaseType")
                        {
                            devicesDriveSysOrdNo.Add(change.Device);
                        }
                    }
                }
            }

            // One read-only persistence over the graph serves both loops.
            var readPersistence = new ReadOnlyMotorPersistence(new TstReadOnlyPropertyPersistence(graph));

            foreach (var device in devicesMotorOrdNo)
            {
                //Get persistant Value (NOT writer)
                var orderNumber = readPersistence.GetSelectedBaseTypeOrderNumberRaw(new SizerMotor(device.Id));
                // The message id is always set, and only the arguments and type vary. An empty or
                // null order number gives ID_MsgNoSelectedMotor with Warning, while any non-empty
                // value gives empty arguments with Ok.
                var resultMessage = "ID_NoSelectedMotor";
                var resultArguments = "";
                var resultType = CalculationResultType.Ok;
                if (string.IsNullOrEmpty(orderNumber))
                {
                    resultArguments = "ID_MsgNoSelectedMotor";
                    resultType = CalculationResultType.Warning;
                }
                // An Ok result is posted too, so a device whose order number has been selected is
                // reported as Ok.
                statusCalculationService.UpdateResult(device.Id, RuleId, new TstCalculationResult(resultMessage, resultArguments, resultType));
            }

            foreach (var device in devicesDriveSysOrdNo)
            {
                //Get persistent Value (NOT writer)
                var orderNumber = readPersistence.GetSelectedBaseTypeOrderNumberRaw(new SizerMotor(device.Id));
                var resultMessage = "ID_NoSelectedDriveSystem";
                var resultArguments = "";
                var resultType = CalculationResultType.Ok;
                // This is the same null-or-empty test as for motors, yielding
                // ID_MsgNoSelectedDriveSystem with Warning.
                if (string.IsNullOrEmpty(orderNumber))
                {
                    resultArguments = "ID_MsgNoSelectedDriveSystem";
                    resultType = CalculationResultType.Warning;
                }
                statusCalculationService.UpdateResult(device.Id, RuleId, new TstCalculationResult(resultMessage, resultArguments, resultType));
            }
        }
    }
}

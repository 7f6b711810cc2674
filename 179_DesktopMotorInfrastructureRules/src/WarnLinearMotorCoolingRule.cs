/*
 * Warns about a rotary motor device whose primary linear cooling method is water cooling while its
 * selected order number has W or N as its ninth character. When fires on a null change set, on
 * newly created rotary motor devices, or on changes to the order number or linear cooling method.
 * Then collects the matching devices and reads the cooling method and order number through
 * read-only linear motor persistence over the graph. It posts one result per device under this
 * rule's RuleId.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.Infrastructure.Persistence.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence;


namespace Desktop.Motor.Infrastructure.Rules
{
    [DebuggerDisplay("{Name}")]
    public sealed class WarnLinearMotorCoolingRule : IGraphTriggeredRule
    {
        public string Name => GetType().Name;

        public Guid RuleId => Guid.Parse("92EF21FE-583C-4972-A33F-27B7C782D2BD");

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet is null)
            {
                return true; // eg. newly created device when loading TST file
            }

            // Only rotary motor devices are considered; the linear motor values are read from
            // these devices.
            var triggerOnNewDevice = changeSet.CreatedDevices.Any(change => change.DeviceType.DeviceTypeId ==
                                                                      Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId);

            // Either property can change the outcome, since the test combines the cooling method
            // with a character of the order number, so both retrigger the check.
            var triggerOnDeviceUpdate = changeSet.DeviceChanges.Any(change => (
                                                                       change.Device.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId) &&
                                                                       (change.PropertyName == "DataIdOrderNumberBaseType" ||
                                                                        change.PropertyName == "CoolingMethodLinear"));

            return triggerOnNewDevice || triggerOnDeviceUpdate;
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // A set keeps a device that is both created and changed in one change set from being
            // checked twice.
            ISet<IReadOnlyDevice> devices = new HashSet<IReadOnlyDevice>();

            if (changeSet is null)
            {
                // With no change set, every rotary motor device in the graph is checked.
                foreach (var dev in graph.GetDevices())
                {
                    if (dev.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId /*Motor*/)
                    {
                        devices.Add(dev);
                    }
                }
            }
            else
            {
                foreach (var dev in changeSet.CreatedDevices)
                {
                    if (dev.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId /*Motor*/)
                    {
                        devices.Add(dev);
                    }
                }

                foreach (var change in changeSet.DeviceChanges)
                {
                    if (change.Device.DeviceType.DeviceTypeId == Motor.PlugIn.Types.RotaryMotorDeviceType.GetInstance().DeviceTypeId /*Motor*/)
                    {
                        if (change.PropertyName == "DataIdOrderNumberBaseType" || change.PropertyName == "CoolingMethodLinear")
                        {
                            devices.Add(change.Device);
                        }
                    }
                }
            }

            var tstReadOnlyPropertyPersistence = new TstReadOnlyPropertyPersistence(graph);

            var readPersistence = new ReadOnlyLinearMotorPersistence(tstReadOnlyPropertyPersistence, null);

            // check and set necessary settings
            foreach (var device in devices)
            {
                var warningNeeded = false;

                var sizerMotor = new SizerMotor(device.Id);

                // get primary cooling method value
                var primaryCoolingMethodPersistence = readPersistence.GetCoolingMethod(sizerMotor);
                // The persisted value is mapped to the CoolingMethodLinearMotor domain enum before
                // the comparison.
                var primaryCoolingMethod = LinearMotorPersistenceMapper.ToDomain(primaryCoolingMethodPersistence);

                // get selected order number
                if(primaryCoolingMethod == Shared.Motor.DomainModel.Enums.CoolingMethodLinearMotor.WaterCooling)
                {
                    // The order number is read only when the primary method is water cooling;
                    // every other method leaves warningNeeded false.
                    var orderNumber = readPersistence.GetSelectedBaseTypeOrderNumberRaw(sizerMotor);
                    
                    // there should be a surface cooling method, if the water cooling is the primary/first method of the motor
                    // if one chooses and SD 03 order number => there is only water cooling
                    if(orderNumber != null && orderNumber.Length >= 9)
                    {
                        char cooling = orderNumber[8];
                        if(cooling == 'W' || cooling == 'N')
                        {
                            warningNeeded = true;
                        }
                    }
                }
                
                // Without a warning the device still gets an Ok result with empty arguments, so a
                // cleared condition is reported as Ok.
                var resultMessage = "ID_ValidationMotor";
                var resultArguments = "";
                var resultType = CalculationResultType.Ok;
                if (warningNeeded)
                {
                    // The warning is carried in the arguments as a localisation id, while the
                    // message stays ID_ValidationMotor in both cases.
                    var name = "Sizer_ID_MsgWarningLinearMotorCooling";
                    resultArguments = name;
                    resultType = CalculationResultType.Warning;
                }

                statusCalculationService.UpdateResult(device.Id, RuleId, new TstCalculationResult(resultMessage, resultArguments, resultType));
            }
        }
    }
}

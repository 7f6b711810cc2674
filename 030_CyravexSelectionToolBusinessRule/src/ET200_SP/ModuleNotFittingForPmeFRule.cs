/*
 * Reports, for an ET200_SP device, each module that ModuleNotFittingForPmeFRuleHelper finds
 * unsupported given the device's load groups. OnDeviceSelected takes the device's
 * ILoadGroupsEt200SpFact from FactLocator, joins its electronic module load groups with its motor
 * starter load groups, and passes the combined list to the helper. Each returned module gets its
 * own violation. Only the device is then retracted, and its graph stays.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    [SlotDependency]
    public class ModuleNotFittingForPmeFRule : BaseDeviceRuleEt200Sp
    {
        public ModuleNotFittingForPmeFRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var helper = new ModuleNotFittingForPmeFRuleHelper(ProductService);

            var device = GetDevice(deviceGraph);
            // First throws if no load group fact exists for this device, so such a fact must be
            // inserted before this rule runs.
            var loadGroupByDevice = FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                .First(fac => fac.Device == device);

            var deviceLoadGroups = loadGroupByDevice.LoadGroupsElectronicModules
                .ToList();
            deviceLoadGroups.AddRange(loadGroupByDevice.LoadGroupsMotorStarter.ToList());

            var violatingModules =
                helper.CheckForNotSupportedModulesForPmeOrFailsafe(deviceGraph, device, deviceLoadGroups);

            if (violatingModules != null && violatingModules.Count > 0)
            {
                foreach (var module in violatingModules)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[]
                        {
                            module
                        }
                    });
                }
                FactLocator.Retract(device);
            }
        }

        /// <summary>
        /// wird aufgerufen, wenn das Output ausgerechnet wird
        /// </summary>
        public override bool When()
        {
            // The rule waits until an IRulePassedFact for OneBaseUnitPerModuleRule is present, the
            // same kind of marker that LoadGroup500VCurrentExceededRule inserts for itself. This
            // check comes before base.When.
            var rulePassed =  FactLocator
                .Resolve<IRulePassedFact<OneBaseUnitPerModuleRule>>(this)
                .FirstOrDefault();
            if (rulePassed == null)
                return false;
            if (!base.When())
                return false;

            var iterateDevices = IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return iterateDevices;
        }
    }
}

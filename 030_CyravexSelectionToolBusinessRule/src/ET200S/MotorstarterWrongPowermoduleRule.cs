/*
 * Reports an error for each motor starter in an ET200S device's racks whose predecessor slot holds
 * a module of article group "ElectronicModule", "FunctionModule", "IoLinkMaster" or
 * "PowermoduleElectronic". Motor starters are found through SolutionProductHelper by the article
 * group "MotorStarter". For each one, the code looks up its incoming slot, that slot's predecessor
 * and the module plugged there, and any missing step skips that starter. When limits the rule to
 * devices with DeviceTypeId "ET200_S".
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class MotorstarterWrongPowermoduleRule: BaseDeviceRuleEt200S
    {
        public MotorstarterWrongPowermoduleRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var wrongGroups = new List<string>()
            {
                "ElectronicModule",
                "FunctionModule",
                "IoLinkMaster",
                "PowermoduleElectronic"
            };

            var motorstarters = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "MotorStarter",
                deviceGraph, ProductService);
            foreach (var ms in motorstarters)
            {
                var slot = ms.GetSlotIncoming(deviceGraph);
                if (null == slot)
                {
                    continue;
                }

                var predecessorSlot = slot.GetPredecessorSlot(deviceGraph, true);
                if (null == predecessorSlot)
                {
                    continue;
                }

                var pluggedModule = predecessorSlot.PluggedModule(deviceGraph);
                if (null == pluggedModule)
                {
                    continue;
                }

                // A module can belong to several article groups, and one overlap with the list is
                // enough. The loop keeps going after a hit, so two offending starters give two
                // violations, each naming its starter in InvolvedObjects, and the device and graph
                // are retracted each time.
                if (ProductService.GetArticleGroupNames(pluggedModule.Mlfb).ToList().Intersect(wrongGroups).Any())
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { ms } });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);

                }
            }
            
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}

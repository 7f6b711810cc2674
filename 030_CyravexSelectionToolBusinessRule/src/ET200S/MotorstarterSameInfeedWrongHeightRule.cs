/*
 * Reports an error when a module in a 400V load group of an ET200S device has a "Height" property
 * value that differs from the group's supplying module. Load groups come from the
 * ILoadGroupsEt200SFact matched to the device, and groups with no supplying module are skipped.
 * The first mismatch adds one violation, retracts the device and its graph from the fact locator
 * and stops the check.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;


namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    public class MotorstarterSameInfeedWrongHeightRule: BaseDeviceRuleEt200S
    {
        public MotorstarterSameInfeedWrongHeightRule()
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

            var fact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
            if (fact == null)
            {
                return;
            }

            if (!fact.LoadGroups400V.Any())
            {
                return;
            }

            foreach (var group in fact.LoadGroups400V)
            {
                if (null != group.ModuleWithSupply)
                {
                    // The supplying module's "Height" value is the reference that every other
                    // module in the group is compared with.
                    var width = ProductService.GetArticlePropertyValue(group.ModuleWithSupply.Mlfb, "Height");
                    // Distance modules and brake controls are left out of the comparison; any
                    // other module whose height differs, say one value among two matching ones,
                    // triggers the violation.
                    if (group.Modules.Where(module =>
                            !ProductService.IsMemberOfArticleGroup(module.Mlfb,"DistanceModule") && !ProductService.IsMemberOfArticleGroup(module.Mlfb,"BrakeControl"))
                        .Select(module =>
                            ProductService.GetArticlePropertyValue(
                                module.Mlfb, "Height")).Any(tempWidth => width != tempWidth))
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                        FactLocator.Retract(device);
                        FactLocator.Retract(deviceGraph);
                        return;
                    }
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

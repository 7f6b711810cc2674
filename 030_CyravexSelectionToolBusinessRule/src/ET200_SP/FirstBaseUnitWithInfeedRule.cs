/*
 * Reports an error when FirstBaseUnitWithInfeedRuleHelper.HasFirstLoadGroupInfeed returns a
 * non-null result for an ET200_SP device; a null result means no violation. The rule is gated on
 * the passed fact of OneBaseUnitPerModuleRule. After a violation, it retracts the device and its
 * graph.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    [SlotDependency]
    public class FirstBaseUnitWithInfeedRule : BaseDeviceRuleEt200Sp
    {
        public FirstBaseUnitWithInfeedRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var helper = new FirstBaseUnitWithInfeedRuleHelper(ProductService);
            var violationInModule = helper.HasFirstLoadGroupInfeed(deviceGraph, device);
            if (violationInModule == null)
                return;

            // The device serves as both parent and object. No module is named in the violation.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Parent = device,
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            // Until OneBaseUnitPerModuleRule has inserted its passed fact, this rule does not
            // fire.
            if (FactLocator.Resolve<IRulePassedFact<OneBaseUnitPerModuleRule>>(this).FirstOrDefault() == null)
                return false;
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}

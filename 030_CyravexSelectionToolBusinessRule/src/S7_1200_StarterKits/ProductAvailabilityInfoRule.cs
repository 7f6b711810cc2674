/*
 * Reports a violation for an S7_1200_StarterKits device when GetDeviceArticleProductAvailability
 * returns false, with the device name as an involved object. When requires the starter-kit
 * all-auto-rules-completed fact and the device type, and Then inserts this rule's own passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200_StarterKits.Auto;
using Cyravex.SelectionTool.Business.Rules.StarterKits;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_StarterKits
{
    public class ProductAvailabilityInfoRule : BaseProductAvailabilityInfoRule
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // The global graph serves only as a precondition: without it the rule adds nothing.
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (null == globalGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            if (GetDeviceArticleProductAvailability(device) == false)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device.Name }
                });
            }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<ProductAvailabilityInfoRule>(), this);
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // This resolves the AllAutoRulesCompletedRule from the StarterKits.Auto namespace, not
            // the one from S7_1200_G2.Auto.
            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            {
                return false;
            }

            return IterateDevices(d => "S7_1200_StarterKits" == d.DeviceTypeId);
        }
    }
}

/*
 * Reports every S7_1500_StarterKits device whose article is not available as a constraint
 * violation that names the device. When first needs the base condition and then a passed fact from
 * AllAutoRulesCompletedRule, so this rule fires only once the auto rules are finished.
 * IterateDevices then hands each matching device graph to OnDeviceSelected. Then records the
 * rule's own passed fact.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.StarterKits;
using Cyravex.SelectionTool.Business.Rules.S71500_StarterKits.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S71500_StarterKits
{
    public class ProductAvailabilityInfoRule : BaseProductAvailabilityInfoRule
    {
        #region Overrides of BaseDeviceRule
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // The global solution graph is only checked for presence here; if there is none, the
            // device is skipped and no violation is recorded.
            ISolutionGraph globalSolutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            if (globalSolutionGraph == null)
            {
                return;
            }

            Device device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }            

            // A false availability result adds a violation whose InvolvedObjects holds the device
            // name for use in the message.
            if (!GetDeviceArticleProductAvailability(device))
            {
                ConstraintViolations.Add(new RuleConstraintViolation()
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

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            //Do this rule only after auto rules have been executed
            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            {
                return false;
            }

            // Das Device im Netzwerk ist die Steuerung!
            return IterateDevices(d => "S7_1500_StarterKits" == d.DeviceTypeId);
        }
        #endregion Overrides of BaseDeviceRule
    }
}

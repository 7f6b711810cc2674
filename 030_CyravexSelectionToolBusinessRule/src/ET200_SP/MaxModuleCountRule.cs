/*
 * Checks an ET200_SP device against a maximum module count and leaves the counting to
 * MaxModuleCountRuleHelper. OnDeviceSelected first requires a central rack among the device's
 * racks and a first slot on the first rack, and throws RuleException if either is missing. It then
 * asks the helper for involved objects. When lets the rule run only after
 * AllAutoRulesCompletedRule is done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    [SlotDependency]
    public class MaxModuleCountRule : BaseDeviceRuleEt200Sp
    {
        public MaxModuleCountRule()
        {
            RuleType = "Error";
        }
        /// <summary>
        /// wird aufgerufen wenn das Szenario ausgewählt wurde
        /// </summary>
        /// <param name="deviceGraph">device model</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var ruleHelper = new MaxModuleCountRuleHelper(ProductService, CalculationService);
            var device = GetDevice(deviceGraph);
            //Sicherheitsnetze 
            if (!ruleHelper.HasCentralRack(deviceGraph.GetRacks(device)))
            {
                // Both checks run before the helper so that a missing rack or slot shows up as a
                // RuleException naming this rule.
                throw new RuleException(this, "central rack does not exist");
            }
            if (!ruleHelper.HasFirstSlot(deviceGraph, deviceGraph.GetRacks(device).First()))
            {
                throw new RuleException(this, "slot does not exist");
            }

            // A non-null array means the count was exceeded and is passed unchanged as the
            // violation's involved objects. Null means the device passes, and nothing is recorded.
            var involvedObjects = ruleHelper.HasMaximumModuleCountViolation(deviceGraph, device);
            if (involvedObjects != null)
            {
                var ruleViolation = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = involvedObjects
                };
                ConstraintViolations.Add(ruleViolation);
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            if (!this.IsDone<AllAutoRulesCompletedRule>())
                return false;

            IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
            return true;
        }
    }
}

/*
 * Adds an acknowledgeable info to every SitopPsu8600 device, with no check on the device's data.
 * The info is held back until a passed fact for AllAutoRulesCompletedRule exists.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto;
using System.Linq;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600
{
    /// <summary>
    /// Rule that checks if sitop PSU 8600 with PNF & NF module has nominal current
    /// </summary>
    public class NominalCurrentInfoRule : BaseDeviceRule, IAcknowledgeableRule
    {
        public NominalCurrentInfoRule()
        {
            RuleType = RuleTypes.Info;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {

            if (null == deviceGraph)
            {
                return;
            }

            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // There is no condition here: reaching this point with a device always produces the
            // info.
            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // If no passed fact can be resolved yet, the auto rules have not finished, and When
            // stops before selecting any device.
            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any())
            {
                return false;
            }

            return IterateDevices(d => ("SitopPsu8600" == d.DeviceTypeId));
        }
    }
}

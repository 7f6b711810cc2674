/*
 * Reports an info-level, acknowledgeable result for an ET200_SP device when
 * RtdTcModulThermocoupleRuleHelper finds a constraint result in its graph. Only the first result
 * the helper returns is used, so each call adds at most one violation, carrying the RTD/TC module
 * and BU type that the result names.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.ValueObjects;
using Cyravex.Business.SelectionTool;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    [SlotDependency]
    public class RtdTcModulThermocoupleRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public RtdTcModulThermocoupleRule()
        {
            RuleType = RuleTypes.Info;
        }


        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var helper = new RtdTcModulThermocoupleRuleHelper(ProductService);
            var device = GetDevice(deviceGraph);

            var result = helper.GetFirstOrNullConstraintResult(deviceGraph, device);
            // A null result means the helper found nothing to report, and the method ends without
            // a violation.
            if (result is null) return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    result.RtdtcModule,
                    result.BuType
                }
            });
        }

        public override bool When()
        {
            // Returns false before IterateDevices runs when the base conditions fail.
            if (!base.When()) return false;

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}

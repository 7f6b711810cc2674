/*
 * Raises an acknowledgeable Info for each device graph passed to OnDeviceSelected, with no check
 * of its own. Once When lets the rule run, each selected S7_1500 device gets one violation the
 * user can acknowledge.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using Rule;
    using Cyravex.Business.Rules;

    public class PayLoadLengthRule : BaseDeviceRuleS71500, IAcknowledgeableRule
    {
        public PayLoadLengthRule()
        {
            this.RuleType = "Info";
        }

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
        }

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
    }
}

/*
 * Records an acknowledgeable info for each selected ET200_SP device. OnDeviceSelected adds the
 * entry without any further test, so every device that reaches selection is reported.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.Business.Rules;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;

    /// <summary>
    /// Represents a rule that determines when the payload of a device is longer than a maximum.
    /// </summary>
    public class PayLoadLengthRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public PayLoadLengthRule()
        {
            this.RuleType = "Info";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = this.GetDevice(deviceGraph);

            // The device alone is the violation's object, and no involved objects are attached.
            this.ConstraintViolations.Add(new()
                                          {
                                              Object = device,
                                              Rule = this
                                          });
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The type id comparison is an exact, case-sensitive string match.
            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    using Cyravex.SelectionTool.Business.Rules.Base;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
    using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

    /// <summary>
    /// Represents a rule that determines whether a module has more than one base unit on its slot.
    /// </summary>
    [SlotDependency]
    public class OneBaseUnitPerModuleRule : BaseOneBaseUnitPerModuleRule
    {
        /// <inheritdoc />
        protected override bool IsFulfillingAdditionalWhenConditions()
        {
            // Waits for all auto rules to complete, so base units placed automatically are
            // counted.
            return this.IsDone<AllAutoRulesCompletedRule>();
        }

        /// <summary>
        /// Passes the device type so the shared base rule checks only ET200_SP devices.
        /// </summary>
        public OneBaseUnitPerModuleRule()
            : base("ET200_SP")
        {
        }
    }
}

using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto
{
    /// <summary>
    ///     This rule sets for this device at the selected module the slot value for selection.
    /// </summary>
    public class SetSlotsForModuleAutoRule : SetSlotsForModuleAutoRuleBase
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Returns whether any ET200_SP_HA device was selected, so Then runs only when one
            // exists.
            return IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            // Marked done only after the base Then has set the slot values.
            MarkAsDone<SetSlotsForModuleAutoRule>();
        }
    }
}

/*
 * Restricts the shared default-property auto rule to PanelIpc477EPro and PanelIpc477DPro devices.
 */
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;


namespace Cyravex.SelectionTool.Business.Rules.Ipc.Auto
{
    public class SetDefaultPropertiesAutoRule : BaseSetDefaultPropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
                return false;

            // The rule is marked done before IterateDevices, and When returns true regardless of
            // its result. AllAutoRulesCompletedRule therefore sees this rule as done as soon as
            // the base check passes.
            this.MarkAsDone<SetDefaultPropertiesAutoRule>();

            IterateDevices(d => d.DeviceTypeId == "PanelIpc477EPro" ||
                                d.DeviceTypeId == "PanelIpc477DPro");

            return true;
        }
    }
}

using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    /// <summary>
    /// Slot assignment for ET200_SP modules. The done mark lets later rules depend on this one.
    /// </summary>
    public class SetSlotsForModuleAutoRule : SetSlotsForModuleAutoRuleBase
    {
        #region IRule

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

            return IterateDevices(device => device.DeviceTypeId == "ET200_SP");
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<SetSlotsForModuleAutoRule>();
        }

        #endregion
    }
}

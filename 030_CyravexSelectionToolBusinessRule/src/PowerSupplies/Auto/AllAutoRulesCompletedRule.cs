/*
 * Acts as a gate: When succeeds only if the base check passes and each of the six listed
 * power-supply auto rules has been marked done. Then marks this rule done, and
 * SelectivityModulesNotReasonableRule waits for that marker.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.PowerSupplies.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();
            MarkAsDone<AllAutoRulesCompletedRule>();
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The order of these checks does not matter, because the first missing marker returns
            // false.
            if (!IsDone<ConnectPowerSupplyWithNetworkAutoRule>())
            {
                return false;
            }

            if (!IsDone<RemovePowerSupplyFromOrderListAutoRule>())
            {
                return false;
            }

            if (!IsDone<ConvertSelectivityOrderQuantityToModuleAutoRule>())
            {
                return false;
            }

            if (!IsDone<CreateDc24VoltNetworkInterfaceAutoRule>())
            {
                return false;
            }

            if (!IsDone<SetDevicePropertiesAutoRule>())
            {
                return false;
            }

            if (!IsDone<AddUnspecifiedPowerSupplyToEmptyDeviceAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}

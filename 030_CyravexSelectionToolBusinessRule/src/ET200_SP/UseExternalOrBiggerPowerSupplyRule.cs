using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// If the total current consumption for the selected accessories exceeds the current of the
    /// fitting power supplies, the rule must output a violation. 
    /// </summary>
    public class UseExternalOrBiggerPowerSupplyRule : UseExternalPowerSupplyRule
    {

        /// <summary>
        /// This applies only when the consumption is above the current limit and a stronger supply
        /// still covers it. Example: consumption 3, limit 2, strongest supply 4 gives true. With a
        /// strongest supply of 2.5, the result is false.
        /// </summary>
        protected override bool Evaluate(double strongestPowerSupply, double maxConsumption, double consumption)
        {
            return consumption > maxConsumption &&
                   maxConsumption < strongestPowerSupply &&
                   consumption <= strongestPowerSupply;
        }
    }
}

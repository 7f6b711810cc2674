using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// If the total current consumption for the selected accessories exceeds the current of the
    /// fitting power supplies, the rule must output a violation. 
    /// </summary>
    public class UseExternalOrBiggerPowerSupplyInfoRule : UseExternalPowerSupplyInfoRule
    {

        protected override bool Evaluate(double strongestPowerSupply, double maxConsumption)
        {
            return !base.Evaluate(strongestPowerSupply, maxConsumption);
        }
    }

}

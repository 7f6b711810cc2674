/*
 * Rule result that marks one ISimocodeDevice, keeping it both as the base associated object and in
 * a typed public field.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Simocode.Rules.Results
{
    internal class OnlyOneSealAllowedResult : BaseResult
    {
        public ISimocodeDevice SimocodeDevice;
        public OnlyOneSealAllowedResult(ISimocodeDevice device) : base(device)
        {
            SimocodeDevice = device;
        }
    }
}

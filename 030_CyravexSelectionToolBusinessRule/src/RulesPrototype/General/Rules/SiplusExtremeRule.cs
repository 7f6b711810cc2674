/*
 * Yields one result when the device's SiplusCatalog property is true, and nothing otherwise.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal class SiplusExtremeRule : IRule<ISiplusExtremeDevice>
    {
        public IEnumerable<IResult> Execute(ISiplusExtremeDevice device)
        {
            if (device.IsPropertyTrue("SiplusCatalog"))
            {
                yield return new SiplusExtremeResult(device);
            }
        }
    }
}

/*
 * Checks one ISimocodeDevice and yields a single OnlyOneSealAllowedResult when more than one
 * plugged article has the Mlfb "3UF8923-0AA00-0". For example, two or three matches give one
 * result, while zero or one match gives none.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Simocode.Rules.Results;

namespace Cyravex.Talnedor.Product.Simocode.Rules.Rules
{
    internal class OnlyOneSealAllowedRule : IRule<ISimocodeDevice>
    {
        public IEnumerable<IResult> Execute(ISimocodeDevice device)
        {
            if (device.GetArticlesPluggedInDevice().Where(x => x.Mlfb == "3UF8923-0AA00-0").Count() > 1)
            {
                yield return new OnlyOneSealAllowedResult(device);
            }
        }
    }
}

/*
 * Flags an XM400 device whose power supplies use more than one distinct Mlfb. For example, Mlfbs
 * A, A, B give two distinct values and one MismatchedModulesResult; no supplies, one supply or
 * identical Mlfbs yield nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400.Rules
{
    internal class MixedPowerSupplyTypesRule : IRule<IScalanceXm400Device>
    {
        public IEnumerable<IResult> Execute(IScalanceXm400Device input)
        {
            if (input.PowerSupplies.Select(m => m.Mlfb).Distinct().Count() > 1)
            {
                yield return new MismatchedModulesResult(input);
            }
        }
    }
}

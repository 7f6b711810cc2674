/*
 * Reports one result when the ET200BL device has no interface module plugged into its racks, and
 * nothing otherwise; it reads the same cached list as InterfaceModulePluggedRule.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Rules
{
    internal sealed class NoInterfaceModuleRule : IRule<IEt200BlDevice>
    {
        public IEnumerable<IResult> Execute(IEt200BlDevice device)
        {
            if (!device.PluggedInterfaceModules.Any())
            {
                yield return new NoInterfaceModuleResult(device);
            }
        }
    }
}

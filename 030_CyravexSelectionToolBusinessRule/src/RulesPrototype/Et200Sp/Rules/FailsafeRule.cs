/*
 * Yields a single IsFailSafeResult when the device properties mark the device as failsafe, and
 * nothing otherwise. Modules are not inspected.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal class FailsafeRule : IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        if (device.DeviceProperties.IsFailsafe) 
            yield return new IsFailSafeResult(device);
    }
}

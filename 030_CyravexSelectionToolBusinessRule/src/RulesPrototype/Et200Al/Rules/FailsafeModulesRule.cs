/*
 * Collects the modules plugged into an ET200AL device whose IsFailsafe article property reads as
 * true, and yields a single FailSafeModuleResult holding them; a device without any yields
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al.Rules;

/// <summary>
/// Checks each ET200AL device for safety modules and reports their usage.
/// </summary>
class FailsafeModulesRule : IRule<IEt200AlDevice>
{
    public IEnumerable<IResult> Execute(IEt200AlDevice device)
    {
        // ToList fixes the selection, so the result holds a stable list rather than a query re-run
        // on each enumeration.
        List<IPluggedModule> failsafeModules = device.PluggedModules
            .Where(m => m.GetArticlePropertyValueWithUnit("IsFailsafe").AsBool()).ToList();

        if (failsafeModules.Any())
        {
            yield return new FailSafeModuleResult(device, failsafeModules);
        }
    }
}

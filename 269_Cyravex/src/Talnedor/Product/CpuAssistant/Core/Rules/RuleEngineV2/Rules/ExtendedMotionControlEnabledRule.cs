/*
 * Yields ExtendedMotionControlEnabledResult when the device's extended motion control flag is
 * active, and nothing otherwise.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules;

internal class ExtendedMotionControlEnabledRule : IRule<IMotionControlDevice>
{
    public IEnumerable<IResult> Execute(IMotionControlDevice input)
    {
        if (input.IsExtendedMotionControlActive)
        {
            yield return new ExtendedMotionControlEnabledResult(input);
        }
    }
}

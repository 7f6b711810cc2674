/*
 * Yields HasMotionInterpretersResult when the device has one or more motion interpreters. The
 * result reads the count again when it is built.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules;

internal sealed class HasMotionInterpretersRule : IRule<IMotionControlDevice>
{
    public IEnumerable<IResult> Execute(IMotionControlDevice device)
    {
        if (device.NumberOfMotionInterpreters() > 0)
        {
            yield return new HasMotionInterpretersResult(device);
        }
    }
}

/*
 * Yields one MotionControlResult when the device properties mark it as motion control; otherwise
 * the sequence is empty.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal sealed class MotionControlRule: IRule<IEt200SpDevice>
{
    /// <summary>
    /// As an iterator, this reads the flag only when the caller enumerates the result.
    /// </summary>
    public IEnumerable<IResult> Execute(IEt200SpDevice input)
    {
        if (input.DeviceProperties.IsMotionControl)
        {
            yield return new MotionControlResult(input);
        }
    }
}

/*
 * Lets a per-device rule run as a plain rule. Execute applies the wrapped rule to every motion
 * control device supplied by the factory and concatenates all results lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class RuleAdapter : IRule
{
    private readonly IRule<IMotionControlDevice> _rule;
    private readonly WrapperFactory _factory;

    public RuleAdapter(WrapperFactory factory, IRule<IMotionControlDevice> rule)
    {
        _factory = factory;
        _rule = rule;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.MotionControlDevices().SelectMany(d => _rule.Execute(d));
    }
}

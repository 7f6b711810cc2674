// Adapter of the rules typed for ISinumerikOneDevice (missing from the first commit), like Sinumerik828DRuleAdapter.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

/// <summary>
/// Adapts a rule typed for ISinumerikOneDevice to the untyped IRule interface: the rule runs once per
/// SINUMERIK ONE device of the graph and all results come back as one sequence.
/// </summary>
internal class SinumerikOneRuleAdapter : IRule
{
    private readonly WrapperFactory _factory;
    private readonly IRule<ISinumerikOneDevice> _rule;
    private readonly ISinumerikOneDataProvider _dataProvider;

    public SinumerikOneRuleAdapter(WrapperFactory factory, IRule<ISinumerikOneDevice> rule, ISinumerikOneDataProvider dataProvider)
    {
        _factory = factory;
        _rule = rule;
        _dataProvider = dataProvider;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.SinumerikOneDevices(_dataProvider).SelectMany(sinumerikDevice => _rule.Execute(sinumerikDevice));
    }
}

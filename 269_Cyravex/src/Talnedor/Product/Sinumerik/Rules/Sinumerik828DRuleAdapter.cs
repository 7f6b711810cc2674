/*
 * Adapts a rule typed on ISinumerik828DDevice to the untyped IRule interface. Execute gets the
 * 828D device wrappers from the factory using the stored data provider. It runs the rule on each
 * device as the result is enumerated and flattens all results into one sequence.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal class Sinumerik828DRuleAdapter : IRule
{
    private readonly WrapperFactory _factory;
    private readonly IRule<ISinumerik828DDevice> _rule;
    private readonly ISinumerik828DDataProvider _dataProvider;

    public Sinumerik828DRuleAdapter(WrapperFactory factory, IRule<ISinumerik828DDevice> rule, ISinumerik828DDataProvider dataProvider)
    {
        _factory = factory;
        _rule = rule;
        _dataProvider = dataProvider;
    }

    public IEnumerable<IResult> Execute()
    {
        return _factory.Sinumerik828DDevices(_dataProvider).SelectMany(sinumerikDevice => _rule.Execute(sinumerikDevice));
    }
}

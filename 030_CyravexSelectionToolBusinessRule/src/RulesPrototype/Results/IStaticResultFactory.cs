/*
 * Produces a sequence of IResult objects through its single Results method.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;

public interface IStaticResultFactory
{
    IEnumerable<IResult> Results();
}

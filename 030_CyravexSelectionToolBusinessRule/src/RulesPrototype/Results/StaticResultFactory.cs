/*
 * Serves a fixed result set. The given sequence is copied to a list once, so every call to Results
 * returns that same snapshot.
 */
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results
{
    public class StaticResultFactory(IEnumerable<IResult> results) : IStaticResultFactory
    {
        private readonly IReadOnlyCollection<IResult> _results = results.ToList();

        public IEnumerable<IResult> Results() => _results;
    }
}

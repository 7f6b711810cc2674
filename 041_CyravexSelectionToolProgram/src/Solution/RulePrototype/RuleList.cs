/*
 * Asks the rules manager for the graph's rules once at construction, copies them into a list, and
 * returns that same list each time.
 */
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class RuleList : IRuleList
{
    private readonly List<IRule> _rules;

    public RuleList(IRulesManager rulesManager, ISolutionGraph graph)
    {
            _rules = new List<IRule>(rulesManager.Rules(graph));
        }

    public IEnumerable<IRule> RulesToExecute()
    {
            return _rules;
        }
}

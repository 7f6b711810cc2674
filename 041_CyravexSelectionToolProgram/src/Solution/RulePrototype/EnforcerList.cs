/*
 * Loads the enforcers from the rules manager once, sorted ascending by priority group priority,
 * and hands back that same ordered list on every request.
 */
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

public class EnforcerList : IEnforcerList
{
    private readonly List<IEnforcer> _enforcers;

    public EnforcerList(IRulesManager rulesManager)
    {
            _enforcers = rulesManager.Enforcers().OrderBy(e => e.PriorityGroup.Priority).ToList();
        }

    public IEnumerable<IEnforcer> EnforcersToExecute()
    {
        return _enforcers;
    }
}

/*
 * Supplies the rules due to run, as an enumerable that may be deferred.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal interface IRuleList
{
    IEnumerable<IRule> RulesToExecute();
}

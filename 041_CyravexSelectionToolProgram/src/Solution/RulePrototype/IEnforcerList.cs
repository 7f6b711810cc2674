/*
 * Supplies the enforcers that are due to run, as a sequence that may be deferred.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

public interface IEnforcerList
{
    IEnumerable<IEnforcer> EnforcersToExecute();
}

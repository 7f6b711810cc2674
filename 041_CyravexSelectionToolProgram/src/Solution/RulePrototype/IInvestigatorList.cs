/*
 * Supplies the investigators due to run, each typed over the base message interface.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal interface IInvestigatorList
{
    IEnumerable<IInvestigatorBase<IMessageBase>> InvestigatorsToExecute();
}

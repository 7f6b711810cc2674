/*
 * Copies the given investigators into a private list at construction and returns that list for
 * execution, so later changes to the source sequence are not seen.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class InvestigatorList : IInvestigatorList
{
    private readonly List<IInvestigatorBase<IMessageBase>> _investigators;

    public InvestigatorList(IEnumerable<IInvestigatorBase<IMessageBase>> investigators)
    {
            _investigators = new List<IInvestigatorBase<IMessageBase>>();
            _investigators.AddRange(investigators);
        }

    public IEnumerable<IInvestigatorBase<IMessageBase>> InvestigatorsToExecute()
    {
            return _investigators;
        }
}

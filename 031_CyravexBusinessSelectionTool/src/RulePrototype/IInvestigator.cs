/*
 * An investigator that yields IMessage results and carries an old rule id.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype
{
    public interface IInvestigator : IInvestigatorBase<IMessage>
    {
        string OldRuleId { get; }
    }
}

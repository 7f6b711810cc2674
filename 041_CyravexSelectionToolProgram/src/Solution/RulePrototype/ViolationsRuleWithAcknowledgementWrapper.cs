/*
 * Presents a rule-prototype message as an engine rule that is marked acknowledgeable; it adds
 * nothing beyond the base wrapper.
 */
using Cyravex.Rule;
using Cyravex.Business.Rules;

// ReSharper disable once CheckNamespace

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class ViolationsRuleWithAcknowledgementWrapper : ViolationsRuleWrapper, IAcknowledgeableRule
{
    public ViolationsRuleWithAcknowledgementWrapper(Cyravex.Business.SelectionTool.RulePrototype.IMessage message) : base(message)
    {
        }
}

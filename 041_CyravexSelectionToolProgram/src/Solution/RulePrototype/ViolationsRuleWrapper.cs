/*
 * Exposes a rule-prototype message through the engine's IRule interface: the name comes from the
 * message's text id, and the rule type from its message type, mapped to a string once at
 * construction.
 */
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class ViolationsRuleWrapper : IRule
{
    public ViolationsRuleWrapper(Cyravex.Business.SelectionTool.RulePrototype.IMessage message)
        {
            Name = message.TextId;
            SetRuleType(message.Type);
        }

    public IList<RuleConformity> Conformities => null;
    public IList<RuleConstraintViolation> ConstraintViolations => null;
    public IFactLocator? FactLocator { get; set; }
    public string Name { get; }
    public string RuleType { get; private set; }

    /// <summary>
    /// Error, Warning and Info map to their own names, and any other message type also becomes
    /// Info, so RuleType is never left unset after construction.
    /// </summary>
    private void SetRuleType(Cyravex.Business.SelectionTool.RulePrototype.MessageType ruleType)
    {
            switch (ruleType)
            {
                case Cyravex.Business.SelectionTool.RulePrototype.MessageType.Error:
                    RuleType = "Error";
                    break;
                case Cyravex.Business.SelectionTool.RulePrototype.MessageType.Warning:
                    RuleType = "Warning";
                    break;
                case Cyravex.Business.SelectionTool.RulePrototype.MessageType.Info:
                    RuleType = "Info";
                    break;
                default:
                    RuleType = "Info";
                    break;
            }
        }

    public void Clear()
    {
            throw new NotImplementedException();
        }

    public void Then()
    {
            throw new NotImplementedException();
        }

    public bool When()
    {
            throw new NotImplementedException();
        }
}

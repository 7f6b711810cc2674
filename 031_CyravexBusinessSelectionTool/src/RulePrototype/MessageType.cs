/*
 * Severity and category values that a rule message can carry.
 */
namespace Cyravex.Business.SelectionTool.RulePrototype
{
    public enum MessageType
    {
        Info,
        Warning,
        Error,
        Hint, Information, SupportInformation, SpecialHint, Failure, Restriction
    }
}

/*
 * Turns either engine constraint violations or rule-prototype messages into RuleViolationEntry
 * lists of the same shape, so the two sources can be compared with RuleViolationComparer.
 */
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Rule;

// ReSharper disable once CheckNamespace

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal static class RuleViolationExtractor
{
    public static List<RuleViolationEntry> ExtractViolations(IEnumerable<RuleConstraintViolation> allViolations)
    {
            var ruleViolationEntryList = new List<RuleViolationEntry>();

            // Only violations of type ConstraintViolation are kept; other result types are
            // skipped.
            foreach (var violation in allViolations.Where(v => v.Type == WhenResultType.ConstraintViolation))
        {
                var ruleName = violation.RuleName;
                var ruleType = violation.RuleType;
                // An object or parent that is not Identifiable gives a null id, and a null
                // InvolvedObjects array counts as 0.
                var objectId = (violation.Object as Identifiable)?.Id;
                var parentId = (violation.Parent as Identifiable)?.Id;
                var involvedObjectsCount = violation.InvolvedObjects?.Length ?? 0;
            var ruleViolationEntry =
                    new RuleViolationEntry(ruleName, ruleType, objectId, parentId, involvedObjectsCount);
                ruleViolationEntryList.Add(ruleViolationEntry);
            }

            return ruleViolationEntryList;
        }

    public static List<RuleViolationEntry> ExtractViolations(IMessageList<IMessage> messageList)
    {
            var ruleViolationEntryList = new List<RuleViolationEntry>();

        foreach (var message in messageList.Messages)
        {
                // The message's old rule id fills the rule name field, which is the first key the
                // comparer orders by.
                var ruleName = message.OldRuleId;
                var ruleType = message.Type;
                var objectId = message.AssociatedObject?.Identifiable?.Id;
                var parentId = message.ParentObject?.Identifiable?.Id;
                // Unlike the violation overload, this counts by enumerating InvolvedObjects with
                // no null fallback.
                var involvedObjectsCount = message.InvolvedObjects.Count();
            var ruleViolationEntry =
                    new RuleViolationEntry(ruleName, ruleType, objectId, parentId, involvedObjectsCount);
                ruleViolationEntryList.Add(ruleViolationEntry);
            }

            return ruleViolationEntryList;
        }
}

/*
 * Runs the inherited load group current check with base carriers excluded, and is marked as
 * dependent on slots.
 */
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    [SlotDependency]
    public class BaseUnitLoadGroupCurrentExceededRule : BaseLoadGroupCurrentExceededRuleEt200Sp
    {
        public override bool ApplyToBaseCarrier { get { return false; } }
    }
}

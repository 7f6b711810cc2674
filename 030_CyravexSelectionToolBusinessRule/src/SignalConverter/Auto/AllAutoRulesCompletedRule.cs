/*
 * Gate rule for signal converter auto processing: it fires once the base check passes and the rack
 * length, missing rack and rack extension rules are all done, then inserts a pass fact for itself.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter.Auto
{
    public class AllAutoRulesCompletedRule : BaseRule
    {
        public AllAutoRulesCompletedRule()
        {
            RuleType = RuleTypes.Auto;
        }

        public override void Then()
        {
            base.Then();
            // Unlike the SentronPac gate, this one records completion with a pass fact rather than
            // MarkAsDone.
            FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IsDone<MustChangedRackLengthAutoRule>())
            {
                return false;
            }

            if (!IsDone<NotExistsRackAutoRule>())
            {
                return false;
            }

            if (!IsDone<ExtendsRackWithSlotAutoRule>())
            {
                return false;
            }

            return true;
        }
    }
}

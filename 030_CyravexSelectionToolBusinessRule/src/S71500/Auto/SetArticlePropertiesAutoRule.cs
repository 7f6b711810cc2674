/*
 * S7_1500 variant of the base article-property rule. When waits for the rack-creation rule, the
 * rack-length rule and the three redundancy-sync rules. It then selects S7_1500 devices, and Then
 * inserts a passed fact after the base work.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When()) return false;
            
            // If any one of these rules is not done yet, this rule does not fire. The checks run
            // only after the base When has passed.
            if (!IsDone<NotExistsRackAutoRule>()) return false;
            if (!IsDone<MustChangedRackLengthAutoRule>()) return false;
            if (!IsDone<SyncRedundantRackAutoRule>()) return false;
            if (!IsDone<SyncRedundantModulesAutoRule>()) return false;
            if (!IsDone<SyncRedundantAccessoriesAutoRule>()) return false;

            return IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }
    }
}

/*
 * Applies the article property handling of BaseSetArticlePropertiesAutoRule to ET200_AL devices
 * only, then inserts a pass fact for this rule after the base Then has run.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al.Auto
{
    public class SetArticlePropertiesAutoRule
        : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            this.FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }
    }
}

/*
 * Restricts the base article-property auto rule to ET200_M devices: When needs the base check plus
 * an ET200_M device filter to succeed, and Then adds a RulePassedFact after the base action.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto
{
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }
    }
}

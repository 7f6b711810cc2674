/*
 * Restricts the shared not-exists-rack rule to "ScalanceXCM100_XCH100" devices. When returns
 * whatever IterateDevices reports after the base check, and Then runs the base action before
 * inserting a passed fact for this rule into the fact locator.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;


namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto
{
    public class NotExistsRackAutoRule : BaseScalanceNotExistsRackAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXCM100_XCH100" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            // Inserted after base.Then, so the fact exists only once the base action has completed
            // without throwing.
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }
    }
}

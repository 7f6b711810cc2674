namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    using Cyravex.Rule;
    using Cyravex.Rule.Fact;
    using Cyravex.SelectionTool.Business.Rules.Base;

    /// <summary>
    /// Applies the shared article property defaults to ET200_MP devices and records that the rule
    /// has run.
    /// </summary>
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(device => device.DeviceTypeId == "ET200_MP");
        }

        public override void Then()
        {
            base.Then();
            
            // INFO: Some rules lead to drastic changes of everything. We state this rule has been run. This rule may not be temporarily revoked
            //       but has to be kept valid to end the rule scheduling.
            this.FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }
    }
}

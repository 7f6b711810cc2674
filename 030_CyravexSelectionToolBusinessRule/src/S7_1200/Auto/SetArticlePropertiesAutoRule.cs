using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    /// <summary>
    /// Setzt die Artikeleigenschaften für S7_1200 Steuerungen.
    /// </summary>
    public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        #region Methods
        #region Overrides of BaseRule

        /// <summary>
        /// Gets a value indicating whether the rules condition is satisfied
        /// and therefore the consequence can be executed.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            // Signals that this rule has run, so that rules depending on it can start.
            this.FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }
        #endregion // Overrides of BaseRule

        #endregion // Methods
    }
}

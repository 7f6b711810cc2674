using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200.Auto
{
    /// <summary>
    /// Siplus catalog rule from the base class, limited to S7_1200 devices.
    /// </summary>
    public class SetSimaticSiplusCatalogRule : BaseSetSimaticSiplusCatalogRule
    {
        #region Methods
        #region Overrides of BaseRule
        public override void Then()
        {
            base.Then();
            // The passed fact lets dependent rules detect that this rule has run.
            this.FactLocator.Insert(new RulePassedFact<SetSimaticSiplusCatalogRule>(), this);
        }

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
        #endregion // Overrides of BaseRule
        #endregion // Methods
    }
}

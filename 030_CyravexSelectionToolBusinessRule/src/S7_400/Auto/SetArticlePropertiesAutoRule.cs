namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule.Fact;
    using Base;

    /// <summary>
    /// Rule that sets the valid articles properties
    /// </summary>
	public class SetArticlePropertiesAutoRule : BaseSetArticlePropertiesAutoRule
    {
        #region --- public methods ---

        /// <summary>
        /// When method.
        /// </summary>
        /// <returns>True or false</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // only possible for this device type
            return this.IterateDevices(d => "S7_400" == d.DeviceTypeId);
        }

        /// <summary>
        /// Then method
        /// </summary>
        public override void Then()
        {
            base.Then();

            // The passed fact is inserted after the base class has set the properties.
            this.FactLocator.Insert(new RulePassedFact<SetArticlePropertiesAutoRule>(), this);
        }

        #endregion
    }
}

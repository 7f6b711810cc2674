namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Graph;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    /// <summary>
    /// Implements the rule 5: "The configurator should end in each case with page 11. On this page, the supabolt configuration in basket is transferred and specified."
    /// </summary>
    internal class FinalRuleTrigger : TriggeredAction
    {
        /// <inheritdoc />
        public override IEnumerable<string> Triggers { get; } = Enumerable.Empty<string>();

        /// <inheritdoc />
        public FinalRuleTrigger(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        /// <inheritdoc />
        public override bool RunAlways => true;

        /// <inheritdoc />
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Must run after all rule triggers, because it reads the HasError flags they set.
            SetResultPageVisibility(model);
        }

        private void SetResultPageVisibility(IGraph model)
        {
            var resultPage = StructureHelper.GetResultPage(model);
            // Only visible pages count, so an error on a hidden page never hides the result page.
            // The result page is shown again once no visible page has errors.
            var anyPageWithErrors = StructureHelper.GetAllPages(model).Any(page => page.Visible && page.HasError);
            SetVisibility(resultPage, !anyPageWithErrors);
        }

        private void SetVisibility(UserSelectionConfiguratorComposition page, bool isVisible)
        {
            page.Visible = isVisible;
        }
    }
}

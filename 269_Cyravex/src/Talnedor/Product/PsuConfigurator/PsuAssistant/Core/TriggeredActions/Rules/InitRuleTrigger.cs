/*
 * Clears every error mark in the model. Option and list option error texts are set to null, and
 * page error flags are set to false. Only elements that currently carry an error are touched,
 * because they are filtered with Where before each loop. BaseRuleTrigger appends to existing
 * texts, so without this reset, texts from an earlier evaluation would remain and stack with new
 * ones.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Graph;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    /// <summary>
    /// Trigger to reset the page and option errors after run
    /// </summary>
    internal class InitRuleTrigger : TriggeredAction
    {
        /// <inheritdoc />
        public override IEnumerable<string> Triggers { get; } = Enumerable.Empty<string>();

        /// <inheritdoc />
        public InitRuleTrigger(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        /// <inheritdoc />
        public override bool RunAlways => true;

        /// <inheritdoc />
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            ResetAllOptionsErrors(model);
            ResetAllListOptionsErrors(model);
            ResetAllPagesErrors(model);
        }

        private void ResetAllListOptionsErrors(IGraph model)
        {
            var allOptionsWithErrors = StructureHelper.GetAllListOptions(model).Where(option => !string.IsNullOrEmpty(option.ErrorState));
            foreach (var option in allOptionsWithErrors)
            {
                // Null rather than empty; BaseRuleTrigger treats both as having no prior text.
                option.ErrorState = null;
            }
        }

        private void ResetAllOptionsErrors(IGraph model)
        {
            var allOptionsWithErrors = StructureHelper.GetAllOptions(model)
                                                      .Where(option => !string.IsNullOrEmpty(option.ErrorState));
            foreach (var option in allOptionsWithErrors)
            {
                option.ErrorState = null;
            }
        }

        private void ResetAllPagesErrors(IGraph model)
        {
            // These page flags are what FinalRuleTrigger inspects when deciding whether the result
            // page is visible.
            var pages = StructureHelper.GetAllPages(model).Where(page => page.HasError);
            foreach (var page in pages)
            {
                page.HasError = false;
            }
        }
    }
}

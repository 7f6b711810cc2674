/*
 * Runs one configuration rule on every evaluation and turns its result into error marks on the
 * model. Subclasses only supply GetConfigurationConstraint. Execute asks for that constraint and,
 * when one comes back, flags its pages and adds its localized text to the error state of its
 * options and list options. Because the text is appended rather than replaced, several rules can
 * mark the same option in one pass.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Graph;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
    using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

    internal abstract class BaseRuleTrigger : TriggeredAction
    {
        protected BaseRuleTrigger(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }

        public override bool RunAlways => true;

        /// <summary>
        /// Sealed as an empty sequence, so derived rules cannot subscribe to named triggers and
        /// rely on RunAlways to be invoked.
        /// </summary>
        public sealed override IEnumerable<string> Triggers => Enumerable.Empty<string>();

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            IConfigurationConstraint constraint = GetConfigurationConstraint(model, changedOptions);
            if (constraint == null)
            {
                // all rules passed
                return;
            }

            ShowPageError(constraint.IncorrectPages);
            ShowOptionsError(constraint.IncorrectOptions, constraint.LocalizedErrorText);
            ShowListOptionsError(constraint.IncorrectListOptions, constraint.LocalizedErrorText);
        }

        protected abstract IConfigurationConstraint GetConfigurationConstraint(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions);

        /// <summary>
        /// Appends rather than replaces. An option already holding text A that receives text B ends
        /// with A, a newline, then B. An empty or null state simply takes the new text.
        /// </summary>
        private void ShowListOptionsError(IEnumerable<UserSelectionConfiguratorList> listOptions, string errorText)
        {
            foreach (var option in listOptions)
            {
                if (string.IsNullOrEmpty(option.ErrorState))
                {
                    option.ErrorState = errorText;
                }
                else
                {
                    option.ErrorState += System.Environment.NewLine + errorText;
                }
            }
        }

        private void ShowOptionsError(IEnumerable<UserSelectionConfiguratorOptionalValueBase> options, string errorText)
        {
            foreach (var option in options)
            {
                if (string.IsNullOrEmpty(option.ErrorState))
                {
                    option.ErrorState = errorText;
                }
                else
                {
                    option.ErrorState += System.Environment.NewLine + errorText;
                }
            }
        }

        /// <summary>
        /// Pages only get a flag, while the error text itself is stored on the options.
        /// </summary>
        private void ShowPageError(IEnumerable<UserSelectionConfiguratorComposition> pages)
        {
            foreach (var page in pages)
            {
                page.HasError = true;
            }
        }
    }
}

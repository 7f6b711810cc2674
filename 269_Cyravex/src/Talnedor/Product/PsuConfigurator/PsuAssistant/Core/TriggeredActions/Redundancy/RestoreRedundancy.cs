/*
 * Copies the current device's HasAutoRedundancy property into the redundancy article option and
 * the redundancy-requested option when the PsuAssistant option triggers. A null property leaves
 * both options unchanged; otherwise its string form is parsed as a bool. A missing option is
 * skipped.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Redundancy
{
    internal class RestoreRedundancy(ServiceWrapper serviceWrapper) : TriggeredAction(serviceWrapper)
    {
        public override IEnumerable<string> Triggers
        {
            get { yield return "PsuAssistant"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var redundancyRequestedOption = StructureHelper.GetRedundancyRequestedOption(model);
            var redundancyArticleOption = StructureHelper.GetRedundancyArticleOption(model);
            var autoRedundancy = GetPropertyFromDevice("HasAutoRedundancy");

            if (redundancyArticleOption != null)
            {
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                // whitespace, and throws FormatException for any other text.
                redundancyArticleOption.Value = autoRedundancy == null ? redundancyArticleOption.Value : bool.Parse(autoRedundancy.ToString());
            }

            if (null == redundancyRequestedOption)
            {
                return;
            }

            redundancyRequestedOption.Value = autoRedundancy == null ? redundancyRequestedOption.Value : bool.Parse(autoRedundancy.ToString());
        }

        private object GetPropertyFromDevice(string propertyName)
        {
            return ServiceWrapper.CurrentDevice.GetProperty(propertyName);
        }
    }
}

/*
 * Shows and fills the front connector and connection block options, which depend on the selected
 * communication module. Execute calls AdjustOption once for each option, passing the MLFBs found
 * for the module. An option is visible only when that list is non-empty, and its value is set only
 * then. Both lookups return nothing when the module option is hidden or has no value, which hides
 * both dependent options.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class CommunicationModuleRequiredAccessories : IdentTriggeredActionBase
    {
        /// <summary>
        /// The single trigger ties this action to the communication module MLFB option.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
            }
        }

        public CommunicationModuleRequiredAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        private void AdjustOption(UserSelectionConfiguratorOptionalString option,
            IEnumerable<string> availableMlfbs)
        {
            // The cast avoids building a new list when the caller already passes one; otherwise a
            // list is built once and serves both the Any check and the assignment.
            var availableMlfbList = availableMlfbs as IList<string> ?? availableMlfbs.ToList();
            var visibility = availableMlfbList.Any();

            option.Visible = visibility;

            // When the list is empty the option is only hidden, and its existing values are left
            // untouched.
            if (visibility)
            {
                SetAvailableValuesAndSelectValue(option, availableMlfbList);
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            AdjustOption(CommonStructureHelper.GetFrontConnectorMlfbOption(model), GetFrontConnectorMlfbs(model));

            AdjustOption(CommonStructureHelper.GetConnectionBlockMlfbOption(model), GetConnectionBlockMlfbs(model));
        }

        private IEnumerable<string> GetConnectionBlockMlfbs(IGraph model)
        {
            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            // A hidden module option counts as no selection, even if it still holds a value.
            if (!communicationModuleMlfbOption.Visible ||
                !communicationModuleMlfbOption.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            return ServiceWrapper.GetConnectionBlocks(communicationModuleMlfbOption.Value);
        }

        private IEnumerable<string> GetFrontConnectorMlfbs(IGraph model)
        {
            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            if (!communicationModuleMlfbOption.Visible ||
                !communicationModuleMlfbOption.HasValue)
            {
                return Enumerable.Empty<string>();
            }

            // Front connectors are looked up in the FrontConnector article group for the selected
            // module MLFB.
            return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(communicationModuleMlfbOption.Value, "FrontConnector");
        }

    }
}

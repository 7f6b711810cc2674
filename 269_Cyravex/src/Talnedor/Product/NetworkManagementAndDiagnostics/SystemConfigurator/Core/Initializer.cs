/*
 * Adapts the model initializer for the accessories list. For elements of the list named
 * "AccessoriesList" it supplies an AccessoryViewModel and adds one "Mlfb" option string. Elements
 * of any other list get a null view model and no extra option.
 */
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core
{
    internal class Initializer : ModelInitializer
    {
        /// <summary>
        /// The list name must equal "AccessoriesList" exactly. Every other list gets null.
        /// </summary>
        public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) =>
            core.GetParentList(listElementModel).Name == "AccessoriesList"
                ? new AccessoryViewModel(core, listElementModel)
                : null;

        public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
        {
            if (list.Name == "AccessoriesList")
            {
                InitializeAccessories(model, element);
            }
        }

        /// <summary>
        /// Clearing an optional bool clears its value.
        /// </summary>
        protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option) => option.ClearValue();

        /// <summary>
        /// Passing this as the initializer means the new Mlfb option is set up by this same class.
        /// ResultCalculator reads that option for each accessory.
        /// </summary>
        private void InitializeAccessories(IGraph model, UserSelectionConfiguratorListElement element) => UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Mlfb", element, this, false);
    }
}

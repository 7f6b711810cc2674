/*
 * Shows the front plug choice for decentral modules only when the inside periphery device type is
 * "ET200_MP". In that case the inside option is made visible and offered the FrontPlugs list.
 * Otherwise it is hidden and given an empty list, and the outside option is hidden in both cases.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;

    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class DecentralModulesFrontPlugVisibility : TriggeredAction
    {
        public DecentralModulesFrontPlugVisibility(ServiceWrapper productService)
            : base(productService)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Periphery";
                yield return "PeripheryOutside";
                yield return "Units";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var showFrontPlug = StructureHelper.GetSelectedPeripheryInsideDeviceType(model) == "ET200_MP";

            var insideFrontPlugOption = StructureHelper.GetDecentralInsideModulesFrontPlugOption(model);
            var outsideFrontPlugOption = StructureHelper.GetDecentralOutsideModulesFrontPlugOption(model);
            if (showFrontPlug)
            {
                insideFrontPlugOption.Visible = true;
                outsideFrontPlugOption.Visible = false;
            }
            else
            {
                insideFrontPlugOption.Visible = false;
                outsideFrontPlugOption.Visible = false;
            }

            // When hidden, the inside option gets an empty list, so no front plug stays on offer.
            var availableValues = showFrontPlug ? ConstantLists.Modules.FrontPlugs : ConstantLists.Empty;
            SetAvailableValuesAndSelectValue(insideFrontPlugOption, availableValues);
            // The outside option is given its own existing available values instead of a new list.
            SetAvailableValuesAndSelectValue(outsideFrontPlugOption, outsideFrontPlugOption.AvailableValues);
        }
    }
}

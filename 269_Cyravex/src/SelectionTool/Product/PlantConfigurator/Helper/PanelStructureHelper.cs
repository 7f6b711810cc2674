/*
 * Finds the panel compositions of a configurator model and checks the PanelMlfb option set in them
 * against the product service's device types. GetAllPanelCompositions gathers the central modules
 * page and the inside and outside decentral unit compositions, each only when the model has the
 * matching device type unless includeHidden is set. HasBasicPanels and HasComfortPanels scan that
 * list with includeHidden left false.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    internal static class PanelStructureHelper
    {
        /// <summary>
        /// Order is central page, then inside units, then outside units. With includeHidden, every
        /// group is added whatever device types the model has; without it and with none of them
        /// present, the result is empty.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorComposition> GetAllPanelCompositions(this IGraph model, bool includeHidden = false)
        {
            var result = new List<UserSelectionConfiguratorComposition>();
            if (includeHidden || StructureHelper.HasControlDeviceType(model))
                result.Add(UserSelectionStructureHelper.GetPage(model, "CentralModules"));
            if (includeHidden || StructureHelper.HasPeripheryInsideDeviceType(model))
                result.AddRange(StructureHelper.GetAllUnits(model, "DecentralModules"));
            if (includeHidden || StructureHelper.HasPeripheryOutsideDeviceType(model))
                result.AddRange(StructureHelper.GetAllUnits(model, "DecentralModulesOutside"));
            return result;
        }

        public static UserSelectionConfiguratorOptionalString GetPanelMlfbOption(this IGraph model, UserSelectionConfiguratorComposition pageOrUnit) =>
            UserSelectionStructureHelper.GetChildString(model, pageOrUnit, "PanelMlfb");

        private static bool HasBasicPanel(IGraph model, UserSelectionConfiguratorComposition composition, IProductService productService)
        {
            var panelOption = GetPanelMlfbOption(model, composition);
            // A hidden option or one without a value counts as no panel, so only a visible, set
            // PanelMlfb reaches the device type check.
            if (panelOption.Visible && panelOption.HasValue)
            {
                var hasBasicPanel = productService.IsMemberOfDeviceType(panelOption.Value, "BasicPanel");
                return panelOption.Visible && panelOption.HasValue && hasBasicPanel;
            }

            return false;
        }

        /// <summary>
        /// False when no composition is included; otherwise true as soon as one composition holds a
        /// basic panel.
        /// </summary>
        public static bool HasBasicPanels(this IGraph model, IProductService productService) => GetAllPanelCompositions(model).Any(composition => HasBasicPanel(model, composition, productService));

        private static bool HasComfortOrMobilePanel(IGraph model, UserSelectionConfiguratorComposition composition, IProductService productService)
        {
            var panelOption = GetPanelMlfbOption(model, composition);
            if (panelOption.Visible && panelOption.HasValue)
            {
                var hasComfortPanel = productService.IsMemberOfDeviceType(panelOption.Value, "ComfortPanel");
                var hasMobilePanel = productService.IsMemberOfDeviceType(panelOption.Value, "MobilePanel");
                // Mobile panels count here too, so HasComfortPanels is true for a model whose only
                // panel is a mobile panel.
                return panelOption.Visible && panelOption.HasValue && (hasComfortPanel || hasMobilePanel);
            }

            return false;
        }

        public static bool HasComfortPanels(this IGraph model, IProductService productService) => GetAllPanelCompositions(model).Any(composition => HasComfortOrMobilePanel(model, composition, productService));
    }
}

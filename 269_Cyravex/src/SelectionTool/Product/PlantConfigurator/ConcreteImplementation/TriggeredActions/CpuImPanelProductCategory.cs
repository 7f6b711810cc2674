/*
 * Refreshes the product-category choices of the system display when the placement or the panel
 * type changes. It filters the base-class panels by placement and, conditionally, by panel type,
 * then offers the distinct category keys to the category option.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImPanelProductCategory : CpuImPanelBase {
        public CpuImPanelProductCategory(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Placement";
                yield return "CpuImPanelType";
            }
        }

        /// <summary>
        /// Offers the product categories of the catalog panels that fit the chosen placement and,
        /// while that option is shown and set, the chosen panel type.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            var placementOption = StructureHelper.GetIpcSystemDisplayPlacementOption(model);
            var panelTypeOption = StructureHelper.GetIpcSystemDisplayPanelTypeOption(model);
            var productCategories = Panels
                .Where(panel =>
                    panel.Placement == placementOption.Value &&
                    (!panelTypeOption.Visible || !panelTypeOption.HasValue || panel.PanelType == panelTypeOption.Value))
                .Select(panel => panel.ProductCategory)
                .Distinct();

            SetAvailableValuesAndSelectValue(StructureHelper.GetIpcSystemDisplayProductCategoryOption(model), productCategories);
        }
    }
}

/*
 * Filters the panel list Panels from CpuImPanelBase by the selected placement, panel type and
 * product category. It then offers the article numbers of the matching panels on the panel option.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImPanel : CpuImPanelBase
{
    public CpuImPanel(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Placement";
            yield return "CpuImPanelType";
            yield return "ProductCategory";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var placementOption = StructureHelper.GetIpcSystemDisplayPlacementOption(model);
        var panelTypeOption = StructureHelper.GetIpcSystemDisplayPanelTypeOption(model);
        var productCategoryOption = StructureHelper.GetIpcSystemDisplayProductCategoryOption(model);

        // Placement must always match. Panel type and product category only restrict the list when
        // their option is visible and has a value. For example, a hidden panel type option lets
        // panels of every type with the chosen placement through.
        var mlfbs = Panels
            .Where(panel =>
                panel.Placement == placementOption.Value &&
                (!panelTypeOption.Visible || !panelTypeOption.HasValue || panel.PanelType == panelTypeOption.Value) &&
                (!productCategoryOption.Visible || !productCategoryOption.HasValue || panel.ProductCategory == productCategoryOption.Value))
            .Select(panel => panel.Mlfb);

        var panelOption = StructureHelper.GetIpcSystemDisplayPanelOption(model);
        SetAvailableValuesAndSelectValue(panelOption, mlfbs);
    }
}

/*
 * Shows the "CpuIm" page when a control device type is selected, an inside periphery device type
 * is selected, or the outside periphery device type is "ET200_PRO"; otherwise the page is hidden.
 * For example, an outside type other than "ET200_PRO" with no control or inside type hides the
 * page.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImPageVisibility : TriggeredAction
{
    public CpuImPageVisibility(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Control";
            yield return "Periphery";
            yield return "PeripheryOutside";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var hasControlDeviceType = StructureHelper.HasControlDeviceType(model);
        var hasPeripheryInsideDeviceType = StructureHelper.HasPeripheryInsideDeviceType(model);
        var peripheryOutsideDeviceType = StructureHelper.GetSelectedPeripheryOutsideDeviceType(model);

        // Any one of the three conditions is enough to make the page visible.
        var visible = hasControlDeviceType || hasPeripheryInsideDeviceType || peripheryOutsideDeviceType == "ET200_PRO";

        var page = UserSelectionStructureHelper.GetPage(model, "CpuIm");
        page.Visible = visible;
    }
}

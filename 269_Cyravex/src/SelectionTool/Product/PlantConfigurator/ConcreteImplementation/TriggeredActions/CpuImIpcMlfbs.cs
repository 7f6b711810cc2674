/*
 * Fills the IPC option with the IPCs that are compatible with the selected software controller,
 * and shows or hides the IPC controls depending on whether there are any. When the list is empty,
 * the IPC option, the design type option and the system display placement option are all hidden,
 * and the placement is reset to its no-display value. GetIpcMlfbs returns an empty list until both
 * the design type and the controller delivery type have a value.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImIpcMlfbs : TriggeredAction
{
    public CpuImIpcMlfbs(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "SoftwareController";
            yield return "IpcDesignType";
            yield return "DeliveryType";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var ipcDesignType = StructureHelper.GetIpcDesignTypeOption(model);
        var ipcOption = StructureHelper.GetIpcOption(model);
        // The list is materialized so that the count check and the setter both see the same
        // values.
        var ipcMlfbs = GetIpcMlfbs(model, ipcDesignType).ToList();
        SetAvailableValuesAndSelectValue(ipcOption, ipcMlfbs);

        var isVisible = ipcMlfbs.Count > 0;
        ipcOption.Visible = isVisible;
        ipcDesignType.Visible = isVisible;

        var ipcSystemDisplayPlacement = StructureHelper.GetIpcSystemDisplayPlacementOption(model);
        ipcSystemDisplayPlacement.Visible = isVisible;
        if (!isVisible)
        {
            ipcSystemDisplayPlacement.Value = "PlantConfigurator.CpuIm.PcSystemDisplay.Placement.NoDisplay";
        }
    }

    /// <summary>
    /// The design type is only checked for having a value. Once the delivery type is also set, the
    /// controller article is resolved from it and InvalidIpcMlfbsForSoftwareControllerHelper
    /// returns the compatible IPCs.
    /// </summary>
    private IEnumerable<string> GetIpcMlfbs(IGraph model, UserSelectionConfiguratorOptionalString ipcDesignType)
    {
        if (!ipcDesignType.HasValue)
        {
            return [];
        }
        var softwareControllerDeliveryType = StructureHelper.GetSoftwareControllerDeliveryTypeOption(model);
        if (!softwareControllerDeliveryType.HasValue)
        {
            return [];
        }
        var softwareController = MlfbHelper.GetMlfb(model, ServiceWrapper, softwareControllerDeliveryType.Value);
        return InvalidIpcMlfbsForSoftwareControllerHelper.GetCompatibleIpcs(softwareController, ServiceWrapper.ProductService);
    }
}

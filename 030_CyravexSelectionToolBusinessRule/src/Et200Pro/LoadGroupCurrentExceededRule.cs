/*
 * Binds the shared load-group current check to ET200_PRO. It reports errors and is gated by the
 * base condition plus an ET200_PRO DeviceTypeId filter passed to IterateDevices.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class LoadGroupCurrentExceededRule : BaseLoadGroupCurrentExceededRule
{
    public LoadGroupCurrentExceededRule()
    {
        RuleType = "Error";
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }

    /// <summary>
    /// Builds the device type from the ET200_PRO id and the family that the globally resolved
    /// IProductService reports for it.
    /// </summary>
    protected override DeviceType GetDeviceType()
    {
        var productService = FactLocator.ResolveGlobal<IProductService>();

        return new DeviceType("ET200_PRO", productService.GetDeviceFamily("ET200_PRO"));
    }
}

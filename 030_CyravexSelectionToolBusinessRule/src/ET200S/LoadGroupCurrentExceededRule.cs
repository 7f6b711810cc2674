/*
 * Specializes the base load-group current rule for ET200_S devices. When requires the base check
 * to pass and IterateDevices to match a device with DeviceTypeId ET200_S, and GetDeviceType
 * supplies that type with its device family.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class LoadGroupCurrentExceededRule : BaseLoadGroupCurrentExceededRule
{
    public override bool When()
    {
        var baseCheck = base.When();
        if (baseCheck is false)
        {
            return false;
        }

        var et200sDevices = IterateDevices(d => d.DeviceTypeId == "ET200_S");
        return et200sDevices;
    }

    protected override DeviceType GetDeviceType()
    {
        // The product service is resolved globally on each call rather than kept in a field.
        var productService = FactLocator.ResolveGlobal<IProductService>();
        return new DeviceType(
            "ET200_S",
            productService.GetDeviceFamily("ET200_S"));
    }
}

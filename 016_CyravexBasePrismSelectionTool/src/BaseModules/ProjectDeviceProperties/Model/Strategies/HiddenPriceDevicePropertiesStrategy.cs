/*
 * Hides prices for the listed device types and keeps the main-article selection it inherits from
 * the default strategy.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

public class HiddenPriceDevicePropertiesStrategy : DefaultDevicePropertiesStrategy
{
    public HiddenPriceDevicePropertiesStrategy(IProductService productService)
        : base(productService)
    {
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return false;
    }

    public override bool IsSuitableFor(Device device)
    {
        // This is an exact, case-sensitive match on DeviceTypeId. Any other id returns false, and
        // the repository moves on to the next strategy or the default, which shows prices.
        switch (device.DeviceTypeId)
        {
            case "S7_300":
            case "S7_400":
            case "S7_1200":
            case "S7_1500":
            case "ET200_S":
            case "ET200_M":
            case "Sinumerik":
            case "ET200_ISP":
            case "ET200_PRO":
            case "SinumerikMc":
            case "ET200_ECOPN":
            case "ET200_SP_HA":
            case "Sinumerik808DAdvanced":
            case "ET200_AL":
            case "ET200_MP":
            case "ET200_SP":
                return true;
            default:
                return false;
        }
    }
}

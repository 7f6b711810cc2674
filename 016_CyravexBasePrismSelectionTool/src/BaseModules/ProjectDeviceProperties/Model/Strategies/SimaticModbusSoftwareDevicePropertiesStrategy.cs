/*
 * Handles SimaticModbusSoftware devices. It shows prices and uses the first article the graph
 * lists for the device.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

internal class SimaticModbusSoftwareDevicePropertiesStrategy : DevicePropertiesStrategy
{
    public override Article GetMainArticle(ISolutionGraph graph, Device device)
    {
        // Reads the graph's article list directly instead of the order-only extension the other
        // strategies use.
        return graph.GetArticles(device).FirstOrDefault();
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return true;
    }

    public override bool IsSuitableFor(Device device)
    {
        return device.DeviceTypeId == "SimaticModbusSoftware";
    }
}

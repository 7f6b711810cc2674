/*
 * Handles Sentron5TY devices. It shows prices and takes the first ordered article as the main
 * article, or null when there is none.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;

internal sealed class Sentron5TyPropertiesStrategy : DevicePropertiesStrategy
{
    public override Article GetMainArticle(ISolutionGraph graph, Device device)
    {
        return device.GetArticlesAllWithOrderOnly<Article>(graph).FirstOrDefault();
    }

    public override bool DisplayPrices(ISolutionGraph graph, Device device)
    {
        return true;
    }

    /// <summary>
    /// The match is case-sensitive, so an id spelled with different letter case is not claimed.
    /// </summary>
    public override bool IsSuitableFor(Device device)
    {
        return device.DeviceTypeId == "Sentron5TY";
    }
}

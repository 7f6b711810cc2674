/*
 * Implements all three sustainability provider interfaces with empty results. Project summaries,
 * device summaries and single rows come back null, and the article list is a new empty list, so
 * callers must handle null.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public class NullGlobalWarmingPotentialValuesProvider : IProjectGlobalWarmingPotentialValuesProvider, IDeviceGlobalWarmingPotentialValuesProvider, IArticlesGlobalWarmingPotentialValuesProvider
{
    public ProjectGlobalWarmingPotential GetProjectGlobalWarmingPotential()
    {
        return null;
    }

    public DeviceGlobalWarmingPotential GetDeviceGlobalWarmingPotential(Device? device = null)
    {
        return null;
    }

    public List<ArticleGlobalWarmingPotential> GetArticlesGlobalWarmingPotentials(IEnumerable<Article> articles)
    {
        return new List<ArticleGlobalWarmingPotential>();
    }

    public ArticleGlobalWarmingPotential ToGlobalWarmingPotential(string mlfb, int orderQuantity)
    {
        return null;
    }
}

using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    /// <summary>
    /// Article lists for power supplies, redundancy, selectivity and power failure bridging.
    /// </summary>
    internal interface IPowerSupplyArticleList
    {
        IEnumerable<Article> PowerFailureBridgingArticles { get; }

        IEnumerable<Article> PowerSupplyArticles { get; }

        IEnumerable<Article> RedundancyArticles { get; }

        IEnumerable<Article> SelectivityArticles { get; }

        /// <summary>
        /// This method is spezifically for getting all accessories of some powersupplies,
        /// which are not in the specifcation.
        /// </summary>
        IEnumerable<T> GetSubArticles<T>(Article parent) where T : Article;
    }
}

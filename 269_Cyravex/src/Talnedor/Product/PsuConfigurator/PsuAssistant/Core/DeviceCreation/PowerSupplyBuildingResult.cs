/*
 * Holds the output of a power supply build: the device, its reduced graph, and the selectivity,
 * redundancy and bridging articles. PowerSupplyArticles and GetSubArticles query DeviceGraph on
 * each call instead of storing results. Device, DeviceGraph and PowerSupplyArticles are virtual,
 * so a subclass can supply its own values.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.DeviceCreation
{
    /// <summary>
    /// Stores the created device and articles. 
    /// </summary>
    internal class PowerSupplyBuildingResult : IPowerSupplyArticleList
    {
        /// <summary>
        /// The sequences are stored by reference, not copied.
        /// </summary>
        public PowerSupplyBuildingResult(Device device, ISolutionGraph deviceGraph, IEnumerable<Article> selectivityArticles, IEnumerable<Article>redundancyArticles, IEnumerable<Article> powerFailureBridgingArticles)
        {
            Device = device;
            DeviceGraph = deviceGraph;
            SelectivityArticles = selectivityArticles;
            RedundancyArticles = redundancyArticles;
            PowerFailureBridgingArticles = powerFailureBridgingArticles;
        }

        public virtual Device Device { get; }

        public virtual ISolutionGraph DeviceGraph { get; }

        public IEnumerable<Article> SelectivityArticles { get; }

        public IEnumerable<Article> RedundancyArticles { get; }

        public IEnumerable<Article> PowerFailureBridgingArticles { get; }

        public virtual IEnumerable<Article> PowerSupplyArticles
        {
            get
            {
                var powerSupplyArticle = Dc24VoltNetworkHelper.GetPowerSupplyArticle(Device, DeviceGraph);
                if (null != powerSupplyArticle)
                {
                    // Matches by Mlfb, so every article in the graph with the same article number
                    // is returned; two instances of one module give two entries.
                    return DeviceGraph.GetIdentifiables<Article>().Where(item => item.Mlfb == powerSupplyArticle.Mlfb);
                }

                // When no power supply article is found, the result is an empty sequence, not
                // null.
                return Enumerable.Empty<Article>();
            }
        }

        public IEnumerable<T> GetSubArticles<T>(Article parent) where T : Article
        {
            // The children of the given parent are looked up in this result's DeviceGraph.
            return parent.GetSubArticlesDirect<T>(DeviceGraph);
        }
    }
}

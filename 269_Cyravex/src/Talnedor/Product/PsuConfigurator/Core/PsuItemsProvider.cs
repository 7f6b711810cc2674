/*
 * Builds the grouped configuration tree for a device's PSU articles. GetConfigurationItems takes
 * the articles that sit directly in the device, drops two excluded Mlfb values and sorts each
 * article into a module type through the group service. It then wraps each type's articles in a
 * PsuGroup whose children follow the sub-article hierarchy from the solution graph.
 * GetConfigurationItem builds the same shape for one article and an optional sub-article.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using ArticleItem=Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ArticleItem;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core
{
    internal class PsuItemsProvider : IConfigurationItemsProvider
    {
        private readonly IGroupService _groupService;
        private readonly ISolutionGraph _solutionGraph;

        public PsuItemsProvider(ISolutionGraph solutionGraph, IGroupService groupService)
        {
            _solutionGraph = solutionGraph;
            _groupService = groupService;
        }

        /// <summary>
        /// Recursively turns articles into ArticleItems whose children are their sub-articles from
        /// the solution graph, and stops at an article with no sub-articles. Because Select is
        /// deferred, the graph is only queried when the result is enumerated.
        /// </summary>
        private IEnumerable<IConfigurationItem> AsHierarchicalPsuItems(IEnumerable<Article> children)
        {
            return children.Select(c => CreatePsuArticle(c, AsHierarchicalPsuItems(c.GetSubArticles<Article>(_solutionGraph))));
        }


        private static IConfigurationItem CreatePsuArticle(Article article, IEnumerable<IConfigurationItem> subItems)
        {
            return new ArticleItem(article, subItems);
        }

        private bool IsPowerSupply(IArticle article)
        {
            return _groupService.IsMemberOfGroup(article.Mlfb, "PowerSupply");
        }

        private bool IsRedundancyModule(IArticle article)
        {
            return _groupService.IsMemberOfGroup(article.Mlfb, "RedundancyModule");
        }

        private bool IsSelectiveHedgingModule(IArticle article)
        {
            return _groupService.IsMemberOfUnionGroup(article.Mlfb,
                new[] { "SelectivityModule", "SitopPsu8600ExtensionModule" });
        }

        private bool IsMainsBufferingModule(IArticle article)
        {
            return _groupService.IsMemberOfUnionGroup(article.Mlfb,
                new[] { "SitopPsu8600BufferModule", "SitopPsu8600UpsModule", "PowerFailureBridging" });
        }

        /// <summary>
        /// A device with no racks yields its unplugged articles; once it has at least one rack,
        /// only the articles plugged into racks are taken.
        /// </summary>
        private static IEnumerable<Article> GetDirectlyInDeviceArticles(Device device, ISolutionGraph solutionGraph)
        {
            return !solutionGraph.GetRacks(device).Any()
                ? device.GetArticlesUnplugged<Article>(solutionGraph)
                : device.GetArticlesPluggedInRacks<Article>(solutionGraph);
        }

        /// <summary>
        /// Filters out the two listed Mlfb values; every other article passes, including one with a
        /// null Mlfb.
        /// </summary>
        private static bool IsSpecifiedPsu(Article article)
        {
            return article.Mlfb != "TALNEDOR_0000012" && article.Mlfb != "TALNEDOR_0000036-DC-UPS";
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins, so an article in both the
        /// PowerSupply and RedundancyModule groups is classed as a power supply. An article that
        /// matches none of them becomes Misc.
        /// </summary>
        private PsuModuleType ModuleType(IArticle article)
        {
            if (IsPowerSupply(article))
            {
                return PsuModuleType.PowerSupply;
            }
            if (IsRedundancyModule(article))
            {
                return PsuModuleType.Redundancy;
            }
            if (IsSelectiveHedgingModule(article))
            {
                return PsuModuleType.SelectiveHedging;
            }
            if (IsMainsBufferingModule(article))
            {
                return PsuModuleType.MainsBuffering;
            }

            return PsuModuleType.Misc;
        }

        /// <summary>
        /// Groups are ordered by the PsuModuleType value of their key, and a type with no articles
        /// produces no group at all.
        /// </summary>
        public IEnumerable<IConfigurationItem> GetConfigurationItems(Device device)
        {
            return GetDirectlyInDeviceArticles(device, _solutionGraph)
                .Where(IsSpecifiedPsu)
                .GroupBy(ModuleType)
                .OrderBy(g => g.Key)
                .Select(g => ToPsuGroup(g.Key, g.AsEnumerable()));
        }


        /// <summary>
        ///     Method will take the given article and create a list with it containing a configuration item list for it.
        ///     If the given subarticle is not null it will add it to the configuration item list.
        /// </summary>
        /// <param name="article">Article</param>
        /// <param name="subArticle">Single subarticle</param>
        /// <returns>the list of configuration items for the given article</returns>
        public IEnumerable<IConfigurationItem> GetConfigurationItem(Article article, Article subArticle)
        {
            // The optional sub-article becomes a leaf with an empty child list; with a null
            // sub-article the article gets no children.
            var subArticleList = subArticle != null
                ? new List<IConfigurationItem> {new ArticleItem(subArticle, new List<IConfigurationItem>())}
                : new List<IConfigurationItem>();
            var content = new List<ArticleItem> {new ArticleItem(article, subArticleList)};
            // The group type comes from the main article alone, and unlike GetConfigurationItems
            // no Mlfb filter is applied here.
            var convertedContent = new List<IConfigurationItem> {new PsuGroup(ModuleType(article), content)};

            return convertedContent;
        }

        private IConfigurationItem ToPsuGroup(PsuModuleType moduleType, IEnumerable<Article> articles)
        {
            return new PsuGroup(moduleType, AsHierarchicalPsuItems(articles));
        }
    }
}

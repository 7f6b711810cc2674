/*
 * Builds a tree of ArticleListNode values for one device from a solution graph. GetNode picks the
 * device's containers of a given type. It lists their direct articles, or, only when there are
 * none, one folder node for each nested container. Article lists recurse through each article's
 * child articles, and leaf articles that share an Mlfb are merged into one node with a summed
 * quantity. Child lists are lazy iterators, so the graph is queried again and clones are made
 * again each time they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Ui.Controls;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview;

internal class ArticleListNode
{
    public IEnumerable<ArticleListNode> Children { get; }
    public ResultItemType ResultType { get; }
    public int Count { get; }
    public string Mlfb { get; }
    public string Name { get; }
    public IconResource Icon { get; }

    /// <summary>
    /// Article node: Name and Icon stay null, and the label comes from Mlfb.
    /// </summary>
    public ArticleListNode(string mlfb, ResultItemType resultType, int count, IEnumerable<ArticleListNode> children)
    {
        Children = children;
        ResultType = resultType;
        Mlfb = mlfb;
        Count = count;
    }

    public ArticleListNode(string name, IconResource icon, ResultItemType resultType, int count, IEnumerable<ArticleListNode> children)
    {
        Name = name;
        Icon = icon;
        ResultType = resultType;
        Count = count;
        Children = children;
    }

    /// <summary>
    /// Folder node: Count stays 0 and Icon and Mlfb stay null.
    /// </summary>
    public ArticleListNode(string name, ResultItemType resultType, IEnumerable<ArticleListNode> children)
    {
        Name = name;
        ResultType = resultType;
        Children = children;
    }
}

internal class ArticleListUpdater
{
    private readonly ISolutionGraph _solutionGraph;
    
    public ArticleListUpdater(ISolutionGraph solutionGraph)
    {
        _solutionGraph = solutionGraph;
    }
    private IEnumerable<ArticleListNode> CreateArticleResults(IEnumerable<Article> articles)
    {
        var articleList = articles.ToList();

        // Only articles without child articles are grouped, so an article that has its own subtree
        // keeps a separate node.
        var groupedArticles = articleList.Where(x => !_solutionGraph.GetDirectChildren<Article>(x).Any())
            .GroupBy(x => x.Mlfb)
            .ToList();

        var unifiedArticles = groupedArticles
            .Select(g =>
            {
                // The first article in the group is cloned so that summing the quantity leaves the
                // graph's article unchanged. Example: two leaves with the same Mlfb and quantities
                // 2 and 3 become one clone with quantity 5.
                var clonedValue = ((Article)g.First().Clone());
                clonedValue.ProposedOrderQuantity = g.Sum(x => x.ProposedOrderQuantity);
                return clonedValue;
            })
            .ToList();

        // Removes the grouped leaves and leaves the articles that have children. Except also drops
        // any repeats among those.
        var remainingArticles = articleList.Except(groupedArticles.SelectMany(x => x));

        // Merged leaves and parent articles are mixed and sorted by Mlfb, then by quantity.
        foreach (Article article in unifiedArticles.Concat(remainingArticles).OrderBy(x => x.Mlfb)
                     .ThenBy(x => x.ProposedOrderQuantity))
        {
            var children = _solutionGraph.GetDirectChildren<Article>(article).ToList();

            // Recursion ends at leaves, whose child lists are empty.
            var childResult = CreateArticleResults(children);
            yield return new ArticleListNode(article.Mlfb, ResultItemType.Article, article.ProposedOrderQuantity,
                childResult);
        }
    }

    /// <summary>
    /// Yields one folder node per container, all with the same name and icon and a count of 1, each
    /// holding that container's direct articles.
    /// </summary>
    private IEnumerable<ArticleListNode> CreateArticleResults(IEnumerable<ArticleContainer> containers, string folderName, IconResource folderIcon)
    {
        foreach (ArticleContainer container in containers)
        {
            var children = _solutionGraph.GetDirectChildren<Article>(container).ToList();

            var childResult = CreateArticleResults(children);
            yield return new ArticleListNode(folderName, folderIcon, ResultItemType.Custom, 1, childResult);
        }
    }

    internal ArticleListNode GetNode(string titleId, string containerType, Device device, string folderName = null, IconResource folderIcon = null)
    {
        var articles = new List<ArticleListNode>();
        var containers = _solutionGraph.GetDirectChildren<ArticleContainer>(device)
            .Where(c => c.ContainerType == containerType).ToList();
        var innerCustomArticles = containers.SelectMany(c => _solutionGraph.GetDirectChildren<Article>(c)).ToList();
        // Articles placed directly in the containers take precedence over nested containers. If
        // neither exists, the root folder has an empty list.
        if (innerCustomArticles.Any())
        {
            articles = CreateArticleResults(innerCustomArticles).ToList();
        }
        else
        {
            var innerCustomContainers = containers.SelectMany(c => _solutionGraph.GetDirectChildren<ArticleContainer>(c))
                .ToList();
            if (innerCustomContainers.Any())
            {
                articles = CreateArticleResults(innerCustomContainers, folderName, folderIcon).ToList();
            }
        }

        return new ArticleListNode(titleId, ResultItemType.Folder, articles);
    }
}

/*
 * Wraps an Article as a configuration tree node. Its NameId is copied from the article's Mlfb, and
 * its Children are the sub-items passed in.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;

public class ArticleItem : IConfigurationItem
{
    public ArticleItem(Article article, IEnumerable<IConfigurationItem> subItems)
    {
        Article = article;
        NameId = Article.Mlfb;
        Children = subItems;
    }

    public Article Article { get; }

    public string NameId { get; }

    public IEnumerable<IConfigurationItem> Children { get; }
}

/*
 * Navigation object variant that also exposes an ArticleContainer through a get-only property.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.ProjectTree
{
    public interface IProjectNavigationArticleContainer : IProjectNavigationObject
    {
        ArticleContainer ArticleContainer { get; }
    }
}

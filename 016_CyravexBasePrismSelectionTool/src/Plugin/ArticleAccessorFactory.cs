/*
 * Wraps an article in an accessor that matches its runtime type, in writable or read-only form.
 * Every accessor shares the graph accessor services given at construction.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class ArticleAccessorFactory
    {
        private readonly IGraphAccessorServices _graphAccessorServices;

        public ArticleAccessorFactory(IGraphAccessorServices graphAccessorServices)
        {
            _graphAccessorServices = graphAccessorServices;
        }

        public IArticle GetArticleAccessor(Article article)
        {
            // Rack is checked first, then Accessory; any other article falls back to the general
            // accessor.
            return article is Rack rack
                ? new RackAccessor(_graphAccessorServices, rack)
                : article is Accessory accessory
                    ? new AccessoryAccessor(_graphAccessorServices, accessory)
                    : new ArticleAccessor(_graphAccessorServices, article);
        }

        public IReadOnlyArticle GetReadOnlyArticleAccessor(Article article)
        {
            // Same type dispatch as GetArticleAccessor, but it returns read-only accessors.
            return article is Rack rack
                ? new ReadOnlyRackAccessor(_graphAccessorServices, rack)
                : article is Accessory accessory
                    ? new ReadOnlyAccessoryAccessor(_graphAccessorServices, accessory)
                    : new ReadOnlyArticleAccessor(_graphAccessorServices, article);
        }
    }
}

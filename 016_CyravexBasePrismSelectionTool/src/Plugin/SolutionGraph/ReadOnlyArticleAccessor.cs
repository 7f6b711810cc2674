/*
 * Read-only view of an Article node. Quantity, Mlfb, properties and extension texts are read from
 * the article; related nodes (containers, device, network interfaces, parent container, slot,
 * accessories) are looked up in the solution graph and wrapped in new read-only accessors on every
 * call. A missing device, parent container or slot gives null.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class ReadOnlyArticleAccessor : ReadOnlyAccessorBase, IReadOnlyArticle
    {
        /// <summary>
        /// Exposed as protected internal so subclasses and other types in the assembly can reach
        /// the wrapped node.
        /// </summary>
        protected internal readonly Article Article;
        protected readonly PropertyContainer Properties;
        private readonly ArticleAccessorFactory _articleAccessorFactory;

        public ReadOnlyArticleAccessor(IGraphAccessorServices graphServices, Article article) : base(graphServices,
            article)
        {
            Validate.NotNull(article, nameof(article));
            Article = article;
            Properties = new PropertyContainer(article);
            // Used by GetAccessories to build the accessor for each accessory article.
            _articleAccessorFactory = new ArticleAccessorFactory(graphServices);
        }


        /// <summary>
        /// Equality here compares the wrapped Article objects, replacing the Id rule of the base
        /// class; any ReadOnlyArticleAccessor, including derived types, matches when it wraps an
        /// equal article.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is ReadOnlyArticleAccessor other && Equals(Article, other.Article);
        }

        public override int GetHashCode()
        {
            return Article.GetHashCode();
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            return Properties.GetAllProperties();
        }

        /// <summary>
        /// Count is the article's proposed order quantity.
        /// </summary>
        public int Count => Article.ProposedOrderQuantity;

        public string Mlfb => Article.Mlfb;

        public IEnumerable<IReadOnlyNetwork> GetConnectedNetworks(bool directlyConnectedOnly = false)
        {
            return NetworkConnectionHelper.GetConnectedNetworksReadOnly(Article, directlyConnectedOnly, GraphServices);
        }

        public IEnumerable<IReadOnlyArticleContainer> GetContainers()
        {
            // Only direct children of type ArticleContainer are returned, each wrapped in a new
            // accessor.
            return GraphServices.SolutionGraph.GetDirectChildren<ArticleContainer>(Article)
                .Select(c => new ReadOnlyArticleContainerAccessor(GraphServices, c));
        }

        public IEnumerable<IReadOnlyAccessory> GetAccessories()
        {
            // Factory results that are not IReadOnlyAccessory, including null, are dropped by
            // OfType.
            return Article.GetAccessories(GraphServices.SolutionGraph)
                .Select(_articleAccessorFactory.GetReadOnlyArticleAccessor).OfType<IReadOnlyAccessory>();
        }

        /// <summary>
        /// Extension texts come from the article's E-rows through a model extension method.
        /// </summary>
        IReadOnlyDictionary<string, string> IReadOnlyArticle.ExtensionTexts => Article.GetERows();

        IReadOnlyDevice? IReadOnlyArticle.GetDevice()
        {
            // Each call builds a new accessor, so two calls return distinct objects that still
            // compare equal.
            var device = Article.GetDevice(GraphServices.SolutionGraph);
            if (device != null)
            {
                return new ReadOnlyDeviceAccessor(GraphServices, device);
            }

            return null;
        }

        public IEnumerable<IReadOnlyNetworkInterface> GetNetworkInterfaces()
        {
            return Article.GetNetworkInterfacesDirect(GraphServices.SolutionGraph)
                .Select(i => new ReadOnlyNetworkInterfaceAccessor(GraphServices, i));
        }

        public IReadOnlyArticleContainer? GetParentContainer()
        {
            var container = GraphServices.SolutionGraph.GetParent<ArticleContainer>(Article);
            if (container != null)
            {
                return new ReadOnlyArticleContainerAccessor(GraphServices, container);
            }

            return null;
        }

        public string? GetProperty(string key)
        {
            return Properties.GetProperty(key);
        }

        public IReadOnlySlot? GetSlot()
        {
            // A new slot accessor is built only when the graph reports a slot for the article.
            var slot = GraphServices.SolutionGraph.GetSlot(Article);
            if (slot == null)
            {
                return null;
            }

            return new ReadOnlySlotAccessor(GraphServices, slot);
        }
    }
}

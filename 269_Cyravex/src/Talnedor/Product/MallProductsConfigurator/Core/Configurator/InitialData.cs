using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// Represents an object passed to the configurator core that contains...
    /// ... all articles that are to configure with the configurator
    /// ... indicates whether the articles should be shown grouped or seperatly
    /// ... the variant information used to customize the article texts
    /// ... indicates whether the articles are configurable in the cloud or not
    /// </summary>
    public record InitialData
    {
        /// <summary>
        /// All the articles that are seleceted and shown for the configurator.
        /// </summary>
        public IEnumerable<Article> Articles { get; init; } = Enumerable.Empty<Article>();

        /// <summary>
        /// Indicates whether the articles are to be displayed grouped (or seperately).
        /// If the article contains different selectable partners then they will be displayed
        /// in the article row.
        /// </summary>
        public bool ShouldGroupArticles { get; init; } = false;

        /// <summary>
        /// A list of variant information that is used to customize the artile texts of single
        /// articles and the grouped article.
        /// </summary>
        public IEnumerable<ConfiguratorVariant> Variants { get; init; } = Enumerable.Empty<ConfiguratorVariant>();

        /// <summary>
        /// Indicates whether the added article list should show a column with possible editing actions (and buttons).
        /// This is only necessary if using the articles in an editor context (which is allowed to change
        /// the configuration but not change it in the webportal's offer calculation).
        /// </summary>
        public bool IsCloudConfigurable { get; init; } = true;
    }
}

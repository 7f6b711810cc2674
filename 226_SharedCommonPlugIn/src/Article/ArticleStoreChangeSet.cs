using System.Collections.Generic;

namespace Shared.Common.PlugIn.Article
{
    /// <summary>
    /// ChangeSet for the difference between two article stores of the same type.
    /// Arguments are limited to properties of additional configuration containers.
    /// </summary>
    public class ArticleStoreChangeSet
    {
        /// <summary>
        /// Articles to create in the existing container, including replacements whose order number
        /// changed.
        /// </summary>
        public IList<ArticleWithProperties> AddedArticles { get; } = new List<ArticleWithProperties>();
        /// <summary>
        /// Removed by id from the container, so entries need the graph id.
        /// </summary>
        public IList<ArticleWithProperties> DeletedArticles { get; } = new List<ArticleWithProperties>();
        public IList<ArticleWithProperties> UpdatedArticles { get; } = new List<ArticleWithProperties>();
        public ArticleStoreProperties Properties { get; set; } = new ArticleStoreProperties();
        public string ContainerType { get; set; } = string.Empty;
        /// <summary>
        /// True for any article or property change. HasPropertyChanges alone decides whether
        /// container properties are written.
        /// </summary>
        public bool HasChanges { get; set; }
        public bool HasPropertyChanges { get; set; }
        /// <summary>
        /// The old store's id, used by StoreChanges to find the container to update.
        /// </summary>
        public string Id { get; set; }
    }
}

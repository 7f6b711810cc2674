using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Represents a folder in the Catalog.
    /// </summary>
    [PublicAPI]
    public class CatalogFolder : Catalog
    {
        /// <summary>
        /// The three lists are kept apart so GetItems can return them in a fixed order: folders,
        /// then articles, then groups.
        /// </summary>
        private readonly IList<CatalogArticle> _articles = new List<CatalogArticle>();
        private readonly IList<CatalogFolder> _folders = new List<CatalogFolder>();
        private readonly IList<CatalogGrouping> _groups = new List<CatalogGrouping>();

        /// <summary>
        /// The id is not checked for null or duplicates.
        /// </summary>
        protected internal CatalogFolder(string id)
        {
            Id = id;
        }

        /// <summary>
        ///   Gets the articles contained in this folder.
        /// </summary>
        /// <value>The articles available in the this folder.</value>
        public IEnumerable<CatalogArticle> Articles => _articles;

        /// <summary>
        ///   Gets the folders in this folder.
        /// </summary>
        /// <value>The folders available in this folder.</value>
        public IEnumerable<CatalogFolder> Folders => _folders;

        /// <summary>
        ///   Gets a collection of groups in this folder.
        /// </summary>
        /// <value>The collection of groups.</value>
        public IEnumerable<CatalogGrouping> Groups => _groups;

        /// <summary>
        ///   Gets the id of the folder.
        /// </summary>
        /// <value>The id.</value>
        public string Id { get; }

        /// <summary>
        ///   Adds an article to the foldier.
        /// </summary>
        /// <param name="article">The article.</param>
        protected internal void Add(CatalogArticle article)
        {
            // No duplicate check is made. Adding the same article twice lists it twice.
            _articles.Add(article);
        }

        /// <summary>
        ///   Adds a grouping to the folder.
        /// </summary>
        /// <param name="group">The grouping to add.</param>
        protected internal void Add(CatalogGrouping group)
        {
            _groups.Add(group);
        }

        /// <summary>
        ///   Adds a subfolder to the folder.
        /// </summary>
        /// <param name="folder">The folder.</param>
        protected internal void Add(CatalogFolder folder)
        {
            // Nesting is not checked, so a folder added into itself would make recursive walks
            // loop forever.
            _folders.Add(folder);
        }

        /// <summary>
        /// Enumerates the items contained in this folder.
        /// </summary>
        /// <returns>The collection of items contained in this folder.</returns>
        public override IEnumerable<Catalog> GetItems() => Folders.Concat<Catalog>(Articles).Concat(Groups);
    }
}

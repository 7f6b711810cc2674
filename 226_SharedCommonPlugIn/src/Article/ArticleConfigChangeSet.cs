/*
 * Holds the diff between a restored article configuration and a new one: whole stores added or
 * deleted, and per-store change sets for matched stores.
 */
using System.Collections.Generic;

namespace Shared.Common.PlugIn.Article
{
    public class ArticleConfigChangeSet
    {
        public IList<ArticleStore> AddedArticleStores { get; } = new List<ArticleStore>();
        public IList<ArticleStore> DeletedArticleStores { get; } = new List<ArticleStore>();
        public IList<ArticleStoreChangeSet> UpdatedArticleStores { get; } = new List<ArticleStoreChangeSet>();
        /// <summary>
        /// Not computed from the lists; when it is false, StoreChanges returns early and writes
        /// nothing, so anyone filling the lists must set it.
        /// </summary>
        public bool HasChanges { get; set; } = false;
    }
}

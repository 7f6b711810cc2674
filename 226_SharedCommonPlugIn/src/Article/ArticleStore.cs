using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.Common.PlugIn.Article
{
    /// <summary>
    /// Store for properties of additional article configuration containers, including their articles;
    /// </summary>
    public class ArticleStore
    {
        /// <summary>
        /// Properties of this additional config container.
        /// </summary>
        public ArticleStoreProperties Properties { get; set; }

        /// <summary>
        /// Container type of this additional configuration.
        /// </summary>
        public string ContainerType { get; }

        /// <summary>
        /// GuID of the additional configuration container.
        /// </summary>
        [JsonIgnore]
        public string? Id { get; }

        /// <summary>
        /// List of all articles in this container.
        /// </summary>
        public IList<ArticleWithProperties> Articles { get; set; } = new List<ArticleWithProperties>();

        /// <summary>
        /// Newtonsoft uses this constructor; Id is marked JsonIgnore, so after deserialization it
        /// is normally null.
        /// </summary>
        [JsonConstructor]
        public ArticleStore(string containerType, string id, ArticleStoreProperties properties)
        {
            Properties = properties;
            ContainerType = containerType;
            Id = id;
        }

        /// <summary>
        /// Starts with empty properties; the id ties the store to an existing container.
        /// </summary>
        public ArticleStore(string containerType, string id)
        {
            Properties = new ArticleStoreProperties();
            ContainerType = containerType;
            Id = id;
        }

        /// <summary>
        /// A null id marks a store not yet in the graph, so CreateChanges matches it by name or
        /// subtype, or treats it as added.
        /// </summary>
        public ArticleStore(string containerType)
        {
            Properties = new ArticleStoreProperties();
            ContainerType = containerType;
            Id = null;
        }
    }
}

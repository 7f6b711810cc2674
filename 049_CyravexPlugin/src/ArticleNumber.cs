using System;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Represents a unique article number.
    /// </summary>
    [PublicAPI]
    public sealed class ArticleNumber
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ArticleNumber" /> class.
        /// </summary>
        /// <param name="fullMlfb">Full MLFB representing the article.</param>
        internal ArticleNumber(string fullMlfb)
            : this(fullMlfb, Guid.Empty)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="ArticleNumber" /> class.
        /// </summary>
        /// <param name="fullMlfb">Full MLFB representing the article.</param>
        /// <param name="pluginId">The plugin identifier.</param>
        internal ArticleNumber(string fullMlfb, Guid pluginId)
        {
            // The plugin id is kept separately from the MLFB, so two plugins may report the same
            // MLFB as distinct article numbers.
            Full = fullMlfb;
            // The one-argument constructor passes Guid.Empty here, so an empty id marks an article
            // number created without a plugin.
            PluginId = pluginId;
        }

        /// <summary>
        ///   Gets the the complete MLFB.
        /// </summary>
        /// <value>The full MLFB.</value>
        public string Full { get; }

        /// <summary>
        ///   Gets the plugin identifier.
        /// </summary>
        /// <value>The plugin identifier.</value>
        internal Guid PluginId { get; set; }
    }
}

/*
 * Maps the extra state of terminal module articles to and from an article container and adds it to
 * the base article configuration. Base handling always runs first in each override. Two more keys,
 * "Performance" and "CreationTime", are added to the property names and handled in the delete,
 * restore and store steps. The store object is created as TerminalModuleProperties so that restore
 * and store can fill and read these values.
 */
using Shared.CE.PlugIn.Types.Article;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;

namespace Desktop.CE.PlugIn.Types.Article
{
    public class TerminalModuleConfig : ArticleConfig
    {
        /// <summary>
        /// Passes null and a one-item list holding "TerminalModule" to the base constructor.
        /// </summary>
        public TerminalModuleConfig() : base(null, new List<string> { "TerminalModule" })
        {
        }

        /// <summary>
        /// Ignores containerType and returns a new TerminalModuleProperties every time, which is
        /// why the type checks in restore and store succeed for stores created here.
        /// </summary>
        protected override ArticleStoreProperties CreateArticleStoreProperties(string containerType)
        {
            return new TerminalModuleProperties();
        }

        protected override IEnumerable<string> GetArticleStorePropertyNames(string containerType)
        {
            // The base names come first, then the two terminal module keys, and the caller sees
            // them in that order.
            foreach (var name in base.GetArticleStorePropertyNames(containerType))
            {
                yield return name;
            }

            yield return "Performance";
            yield return "CreationTime";
        }

        protected override void DeleteArticleContainerProperties(IArticleContainer container)
        {
            base.DeleteArticleContainerProperties(container);
            // These keys have to match the ones used in restore and store, or stale values stay in
            // the container.
            SerializationHelperCommons.DeleteEnum(container, "Performance");
            SerializationHelperCommons.DeleteDateTime(container, "CreationTime");
        }

        protected override void RestoreArticleContainerProperties(IReadOnlyArticleContainer container, ArticleStoreProperties store)
        {
            base.RestoreArticleContainerProperties(container, store);
            // Any other store type gets only the base handling.
            if (store is TerminalModuleProperties terminalModuleStore)
            {
                // A missing value falls back to default: the enum member with value zero, or
                // default(DateTime).
                terminalModuleStore.PerformanceLevel = SerializationHelperCommons.RestoreEnum<PerformanceLevel>(container, "Performance") ?? default;
                terminalModuleStore.CreationTime = SerializationHelperCommons.RestoreDateTime(container, "CreationTime") ?? default;
            }
        }

        protected override void StoreArticleContainerProperties(IArticleContainer container, ArticleStoreProperties store)
        {
            base.StoreArticleContainerProperties(container, store);
            if (store is TerminalModuleProperties terminalModuleStore)
            {
                SerializationHelperCommons.StoreEnum(container, "Performance", terminalModuleStore.PerformanceLevel);
                SerializationHelperCommons.StoreDateTime(container, "CreationTime", terminalModuleStore.CreationTime);
            }
        }
    }
}

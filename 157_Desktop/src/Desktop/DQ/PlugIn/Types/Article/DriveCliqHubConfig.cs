/*
 * Configures article storage for drive hub containers, adding a creation time and an optional
 * comment to the properties the base article configuration persists. The store, restore and delete
 * overrides handle the same two container entries, CreationTime and DQComment, after the base
 * class handles its own. When added stores are written, each one carrying a temporary id is mapped
 * to its new container path. The public StoreChanges overload hands that map back to the caller
 * after the base save.
 */
using System.Collections.Generic;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel;
using Shared.Common.PlugIn.Article;

namespace Desktop.DQ.PlugIn.Types.Article
{
    internal sealed class DriveCliqHubConfig : ArticleConfig
    {
        /// <summary>
        /// Maps the temporary ids of newly added hubs to the container paths they were stored
        /// under, and is rebuilt on each pass over the added stores.
        /// </summary>
        private readonly Dictionary<string, string> _resolvedTemporaryIds = new Dictionary<string, string>();

        // Each hub is one "DriveCliqHub" container; a device holds several, so none is the primary one.
        public DriveCliqHubConfig()
            : base(null, new List<string> { "DriveCliqHub" })
        {
        }

        public void StoreChanges(IDevice device, out IReadOnlyDictionary<string, string> resolvedTemporaryIds)
        {
            StoreChanges(device);
            // Identity selectors keep each temporary id and path unchanged.
            resolvedTemporaryIds = _resolvedTemporaryIds.CloneReadOnlyDictionary(
                k => k,
                v => v);
        }

        protected override ArticleStoreProperties CreateArticleStoreProperties(string containerType)
        {
            return new DriveCliqHubProperties();
        }

        protected override IEnumerable<string> GetArticleStorePropertyNames(string containerType)
        {
            // Base names come first, then the two hub-specific entries.
            foreach (var item in base.GetArticleStorePropertyNames(containerType)) yield return item;
            yield return "CreationTime";
            yield return "DQComment";
        }

        protected override void DeleteArticleContainerProperties(IArticleContainer container)
        {
            base.DeleteArticleContainerProperties(container);
            container.DeleteDateTime("CreationTime");
            container.DeleteString("DQComment");
        }

        protected override void RestoreArticleContainerProperties(IReadOnlyArticleContainer container, ArticleStoreProperties store)
        {
            base.RestoreArticleContainerProperties(container, store);
            if (store is DriveCliqHubProperties storeProperties)
            {
                storeProperties.CreationTime = container.RestoreDateTime("CreationTime").Value;
                storeProperties.Comment = container.RestoreString("DQComment");
            }
        }

        protected override void StoreArticleContainerProperties(IArticleContainer container, ArticleStoreProperties store)
        {
            base.StoreArticleContainerProperties(container, store);

            if (!(store is DriveCliqHubProperties storeProperties))
                return;

            container.StoreDateTime("CreationTime", storeProperties.CreationTime);
            // A null or empty comment removes any stored DQComment entry instead of writing an
            // empty string.
            if (!string.IsNullOrEmpty(storeProperties.Comment))
                container.StoreString("DQComment", storeProperties.Comment);
            else
                container.DeleteString("DQComment");
        }

        protected override List<string> StoreAddedArticleContainers(IDevice device)
        {
            var result = new List<string>();

            // Clearing first keeps ids from an earlier save out of this pass's map.
            _resolvedTemporaryIds.Clear();

            foreach (var store in ChangeSet.AddedArticleStores)
            {
                var containerPath = StoreArticleContainer(device, store);
                result.Add(containerPath);
                // Stores without a temporary id are still written and listed but not mapped, and
                // Dictionary.Add throws if two added stores share the same temporary id.
                if (store.Properties is DriveCliqHubProperties driveCliqProperties
                    && !string.IsNullOrEmpty(driveCliqProperties.TemporaryId))
                    _resolvedTemporaryIds.Add(driveCliqProperties.TemporaryId!, containerPath);
            }

            return result;
        }
    }
}

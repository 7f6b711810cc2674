using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Accessors;
using Shared.Common.PlugIn.Extensions;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Shared.Common.PlugIn.Article
{
    /// <summary>
    /// Base class for handling persistence and change of configuration relevant articles.
    /// Inherit from this class to implement specific article configuration logic.
    /// </summary>
    public abstract class ArticleConfigBase
    {
        /// <summary>
        /// Constructor.
        /// Attention: since most of the methods in this class are virtual, you should not initialize any
        /// fields that may be used in your overridden methods, because your derived class is not initialized
        /// yet when the base class is executing (base constructors are executed before the derived ones).
        /// </summary>
        /// <param name="primaryContainerType">Container type to be used for main article configuration (of one device).
        /// Each device (or each part of the same device in case of multi-containers) can only contain one container of this type.
        /// </param>
        public ArticleConfigBase(string primaryContainerType)
        {
            PrimaryContainerType = primaryContainerType;
            // Without an explicit list, "AdditionalConfiguration" is the only additional container
            // type that Restore, Delete and the change checks look at.
            AdditionalContainerType = new List<string> { "AdditionalConfiguration" };
        }

        /// <summary>
        /// Constructor.
        /// Attention: since most of the methods in this class are virtual, you should not initialize any
        /// fields that may be used in your overridden methods, because your derived class is not initialized
        /// yet when the base class is executing (base constructors are executed before the derived ones).
        /// </summary>
        /// <param name="primaryContainerType">Container type to be used for main article configuration (of one device).
        /// Each device (or each part of the same device in case of multi-containers) can only contain one container of this type.
        /// </param>
        /// <param name="additionalContainerType">Container types for additional configuration.
        /// Multiple containers of these types can exist on a device.</param>
        public ArticleConfigBase(string primaryContainerType, IList<string> additionalContainerType)
        {
            PrimaryContainerType = primaryContainerType;
            // The list is kept as given and is not copied; a null list makes Delete, Restore and
            // the change checks throw when they reach it.
            AdditionalContainerType = additionalContainerType;
        }

        /// <summary>
        /// Returns the container type of the main article configuration.
        /// </summary>
        public string PrimaryContainerType { get; }

        /// <summary>
        /// Returns container types that are found beyond the main article configuration container.
        /// </summary>
        public IList<string> AdditionalContainerType { get; }

        /// <summary>
        /// Returns true if any article config has changed.
        /// </summary>
        public bool HasChanges => ChangeSet.HasChanges;

        /// <summary>
        /// Returns the current configuration. It is restored from the database when <see cref="Restore(IReadOnlyDevice)"/> is called.
        /// </summary>
        public IList<ArticleStore> Config { get; protected set; } = new List<ArticleStore>();

        /// <summary>
        /// Replaced as a whole by CreateChanges; StoreChanges writes exactly what this holds.
        /// </summary>
        protected ArticleConfigChangeSet ChangeSet = new ArticleConfigChangeSet();

        /// <summary>
        /// Sums articles by order number across all stores, in order of first appearance. For
        /// example, A, B, A gives A×2, B×1. Type and manufacturer come from the first article seen
        /// with that number.
        /// </summary>
        public IList<ArticleWithQuantity> GetArticles()
        {
            IList<ArticleWithQuantity> index = new List<ArticleWithQuantity>();
            IDictionary<string, int> quantities = new Dictionary<string, int>();

            foreach (var article in Config.SelectMany(x => x.Articles))
            {
                // A missing key leaves quantity at 0, so the first hit counts as 1.
                quantities.TryGetValue(article.OrderNumber, out var quantity);
                quantity++;
                quantities[article.OrderNumber] = quantity;
            }

            foreach (var article in Config.SelectMany(x => x.Articles))
            {
                if (quantities.TryGetValue(article.OrderNumber, out var quantity))
                {
                    index.Add(new ArticleWithQuantity(article.OrderNumber, article.Type, quantity, article.Properties.Manufacturer));
                    // Removing the key after output makes later articles with the same number fail
                    // the lookup, so each number is listed once.
                    quantities.Remove(article.OrderNumber);
                }
            }

            return index;
        }

        /// <summary>
        /// Delete all article configuration related data from this device.
        /// </summary>
        /// <param name="device"></param>
        public void Delete(IDevice device)
        {
            // Primary containers are kept and only emptied; additional containers are removed
            // entirely.
            var containers = device.GetContainers();
            var containersToDelete = new List<IReadOnlyArticleContainer>();
            foreach (var container in containers)
            {
                if (container.ContainerType == PrimaryContainerType
                || container.ContainerType == "AdditionalPrimaryContainer")
                {
                    DeleteArticleContainerProperties(container);
                    DeleteArticles(container);
                }
                else if (AdditionalContainerType.Contains(container.ContainerType))
                {
                    containersToDelete.Add(container);
                }
            }
            if (containersToDelete.Count > 0)
            {
                // Collected first and removed in one call after the loop, so the device's
                // containers are not changed while they are being enumerated.
                device.Remove(containersToDelete.ToArray());
            }
        }

        /// <summary>
        /// Create the internal change set based on the difference between the
        /// current config and the new config.
        /// Only changes can be stored by <see cref="StoreChanges"/> afterwards.
        /// </summary>
        /// <param name="newConfig">the new config to be set</param>
        public void CreateChanges(IList<ArticleStore> newConfig)
        {
            // Built fresh and assigned only at the end, so the previous change set is replaced and
            // never merged.
            ArticleConfigChangeSet changeSet = new ArticleConfigChangeSet();
            // A working copy: each matched old store is taken out, so it cannot match twice and
            // the leftovers are the deleted stores.
            var remainingOldConfig = new List<ArticleStore>(Config);

            foreach (var newArticleStore in newConfig)
            {
                // Stores are matched in newConfig order, so an earlier new store can take the old
                // store a later one would have matched.
                var oldArticleStore = MatchArticleStores(newArticleStore, remainingOldConfig);

                if (oldArticleStore is not null)
                {
                    var articleStoreChangeSet = CompareArticleStores(oldArticleStore, newArticleStore);
                    if (articleStoreChangeSet.HasChanges)
                    {
                        changeSet.HasChanges = true;
                        changeSet.UpdatedArticleStores.Add(articleStoreChangeSet);
                    }

                    // Only a matched store is taken out of the copy; an unmatched new store leaves
                    // the copy unchanged.
                    remainingOldConfig.Remove(oldArticleStore);
                }
                else
                {
                    changeSet.HasChanges = true;
                    changeSet.AddedArticleStores.Add(newArticleStore);
                }
            }

            // Old stores that nothing matched are the ones being deleted.
            foreach (var deletedArticleStore in remainingOldConfig)
            {
                changeSet.HasChanges = true;
                changeSet.DeletedArticleStores.Add(deletedArticleStore);
            }

            ChangeSet = changeSet;
        }

        /// <summary>
        /// Returns the old store that a new store updates, or null when the new store counts as
        /// added.
        /// </summary>
        private static ArticleStore MatchArticleStores(ArticleStore newStore, IEnumerable<ArticleStore> remainingOldConfig)
        {
            // Deferred query; every later Any, Count and First re-filters the current remaining
            // list.
            var matchingStores = remainingOldConfig.Where(x => x.ContainerType == newStore.ContainerType);

            // no remaining store of the same container type
            if (!matchingStores.Any())
            {
                return null;
            }

            if (newStore.Articles.Any(x => x.Type == ArticleType.PrimaryProduct))
            {
                // when our primary article is present, we always use it to match
                // it must always be present, so we don't have to examine alternatives
                // (if it's not present, this store is assumed as new, which is correct)
                return matchingStores.First();
            }
            else
            {
                // try to match the article store by id
                if (!string.IsNullOrEmpty(newStore.Id))
                {
                    // With an id set, the id alone decides; a non-matching id gives null and does
                    // not fall back to name or subtype.
                    return matchingStores.FirstOrDefault(x => x.Id == newStore.Id);
                }
                // try to match based on name (Added in 2024.9)
                // we need to check by name, so that custom devices will not mess up our articles
                if (!string.IsNullOrEmpty(newStore.Properties.Name))
                {
                    // An unmatched name falls through to the subtype matching below instead of
                    // returning null.
                    var sameNameStore = matchingStores.FirstOrDefault(x => x.Properties.Name == newStore.Properties.Name);
                    if (sameNameStore is not null)
                    {
                        return sameNameStore;
                    }
                }
            }

            // try to match by subtype, and if this is also not unique, try to match differing articles
            matchingStores = matchingStores.Where(x => x.Properties.SubType == newStore.Properties.SubType);
            if (matchingStores.Any())
            {
                if (matchingStores.Count() == 1)
                {
                    return matchingStores.First();
                }
                else
                {
                    // Equals on the lists compares references unless the list type overrides it,
                    // so this usually falls back to the first store.
                    return matchingStores.FirstOrDefault(x => Equals(x.Articles, newStore.Articles)) ?? matchingStores.First();
                }
            }
            return null;
        }

        /// <summary>
        /// Compares two article stores, and creates a corresponding <see cref="ArticleStoreChangeSet"/> object.
        /// </summary>
        /// <param name="oldStore"></param>
        /// <param name="newStore"></param>
        /// <returns></returns>
        private ArticleStoreChangeSet CompareArticleStores(ArticleStore oldStore, ArticleStore newStore)
        {
            var changeSet = new ArticleStoreChangeSet();

            // Equals depends on ArticleStoreProperties; without an override, two separate
            // instances always count as changed.
            if (!Equals(oldStore.Properties, newStore.Properties))
            {
                changeSet.HasPropertyChanges = true;
                changeSet.HasChanges = true;
            }
            changeSet.Properties = newStore.Properties;
            changeSet.ContainerType = newStore.ContainerType;
            // The old id is kept because StoreChanges finds the container in the graph by this id.
            changeSet.Id = oldStore.Id;

            // A working copy, so each old article matches at most one new article and the
            // leftovers are the deleted ones.
            var remainingOldArticles = oldStore.Articles.ToList();
            foreach (var newArticle in newStore.Articles)
            {
                ArticleWithProperties oldArticle;
                if (string.IsNullOrEmpty(newArticle.Id))
                {
                    // A new article without an id is matched by order number, and it takes on the
                    // old id so later updates find the graph article.
                    oldArticle = remainingOldArticles.FirstOrDefault(x => x.OrderNumber == newArticle.OrderNumber);
                    // This writes to the caller's article object; with no match the id stays null.
                    newArticle.Id = oldArticle?.Id;
                }
                else
                {
                    oldArticle = remainingOldArticles.FirstOrDefault(x => x.Id == newArticle.Id);
                }

                if (oldArticle is not null)
                {
                    // A changed order number under the same id counts as a delete plus an add, not
                    // an update.
                    if (oldArticle.OrderNumber != newArticle.OrderNumber)
                    {
                        // article was replaced, we handle this as delete + add
                        changeSet.HasChanges = true;
                        changeSet.DeletedArticles.Add(oldArticle);
                        changeSet.AddedArticles.Add(newArticle);
                    }
                    else if (!Equals(oldArticle, newArticle))
                    {
                        // article properties were modified
                        changeSet.HasChanges = true;
                        changeSet.UpdatedArticles.Add(newArticle);
                    }

                    remainingOldArticles.Remove(oldArticle);
                }
                else
                {
                    changeSet.HasChanges = true;
                    changeSet.AddedArticles.Add(newArticle);
                }
            }

            foreach (var deletedArticle in remainingOldArticles)
            {
                // Null entries in the old list are skipped, so they never turn into deletions.
                if (deletedArticle is not null)
                {
                    changeSet.HasChanges = true;
                    changeSet.DeletedArticles.Add(deletedArticle);
                }
            }

            return changeSet;
        }

        /// <summary>
        /// Order: remove deleted containers, then apply updates to the surviving containers, then
        /// create added ones. Returns the ids of the created containers, or an empty list when
        /// there are no changes.
        /// </summary>
        public IList<string> StoreChanges(IDevice device)
        {
            // nothing to do if no changes were found
            if (!ChangeSet.HasChanges) { return new List<string>(); }

            // Materialized once, so the lookups below all see the same snapshot taken before any
            // removal.
            var containers = device.GetContainers().ToList();
            // Stores with a null id yield a null entry in the set; containers are matched against
            // it by id.
            var deletedContainerIds = ChangeSet.DeletedArticleStores.Select(x => x.Id).ToHashSet();
            var deletedContainers = containers.Where(x => deletedContainerIds.Contains(x.Id)).Cast<IReadOnlyArticleContainer>().ToArray();
            if (deletedContainers.Length > 0)
            {
                device.Remove(deletedContainers);
            }

            foreach (var updatedArticleStore in ChangeSet.UpdatedArticleStores)
            {
                var articleContainer = containers.FirstOrDefault(x => x.Id == updatedArticleStore.Id);

                if (articleContainer is null)
                {
                    // An updated store whose container is no longer on the device aborts the
                    // write. The containers already removed stay removed.
                    throw new ArgumentException("ArticleContainer not found with id: " + updatedArticleStore.Id);
                }

                if (updatedArticleStore.HasPropertyChanges)
                {
                    StoreArticleContainerProperties(articleContainer, updatedArticleStore.Properties);
                }

                var deletedArticleIds = updatedArticleStore.DeletedArticles.Select(x => x.Id).ToHashSet();
                // Articles are matched against the deleted old articles by id, so old articles
                // without an id are never removed here.
                var deletedArticles = articleContainer.GetArticles().Where(x => deletedArticleIds.Contains(x.Id)).Cast<IReadOnlyArticle>().ToArray();
                if (deletedArticles.Length > 0)
                {
                    articleContainer.Remove(deletedArticles);
                }

                foreach (var articleWithProp in updatedArticleStore.UpdatedArticles)
                {
                    // Does nothing unless StoreArticleProperties is overridden; if the id is not
                    // found, the override receives null.
                    UpdateArticle(articleContainer, articleWithProp);
                }
                // Added articles are written after the removals, so a replaced order number gives
                // no duplicate of the old article.
                StoreArticlesInArticleContainer(articleContainer, updatedArticleStore.AddedArticles);

            }

            return StoreAddedArticleContainers(device);
        }

        /// <summary>
        /// Stores the new article containers in the device, together with their properties and articles.
        /// </summary>
        /// <param name="device">the sizer device on the device will store the new articles</param>
        protected virtual IList<string> StoreAddedArticleContainers(IDevice device)
        {
            var addedArticleContainerIds = new List<string>();
            foreach (var store in ChangeSet.AddedArticleStores)
            {
                // A null id, from a null store or device, is left out of the returned list.
                var containerId = StoreArticleContainer(device, store);
                if (containerId is not null)
                {
                    addedArticleContainerIds.Add(containerId);
                }
            }
            return addedArticleContainerIds;
        }

        /// <summary>
        /// Stores the new article container in the device, together with its properties and articles.
        /// </summary>
        /// <param name="device">the sizer device on the device will store the new articles</param>
        /// <param name="store">The article store that contains the new container, its properties and the articles</param>
        protected string StoreArticleContainer(IDevice device, ArticleStore store)
        {
            // Null input yields null and creates nothing.
            if (device is null || store is null) { return null; }

            // The container is created before its properties and articles are written to it.
            var container = device.CreateContainer(store.ContainerType);
            StoreArticleContainerProperties(container, store.Properties);
            StoreArticlesInArticleContainer(container, store.Articles);
            return container.Id;
        }

        /// <summary>
        /// Updates an article in the container with the value of the given model.
        /// </summary>
        /// <param name="container">container to search the article</param>
        /// <param name="articleWithProp">ArticleWithProperties used for the update</param>
        private void UpdateArticle(IArticleContainer container, ArticleWithProperties articleWithProp)
        {
            var article = container.GetArticles().FirstOrDefault(x => x.Id == articleWithProp.Id);
            StoreArticleProperties(article, articleWithProp.Properties);
        }

        /// <summary>
        /// Reads all relevant data from the device's eB graph and makes it available in <see cref="Config"/>.
        /// </summary>
        /// <param name="device"></param>
        public void Restore(IReadOnlyDevice device)
        {
            // Restore every Article Store
            var store = new List<ArticleStore>();

            // Deferred query over the device's containers, filtered by type.
            // "AdditionalPrimaryContainer" is read alongside the primary type.
            var articleContainers = device.GetContainers()
                .Where(x => x.ContainerType == PrimaryContainerType ||
                            x.ContainerType == "AdditionalPrimaryContainer" || // don't know why this is necessary, but keep it for safety
                            AdditionalContainerType.Contains(x.ContainerType));

            foreach (var articleContainer in articleContainers)
            {
                var articleStore = RestoreArticleStore(articleContainer);
                store.Add(articleStore);
            }

            // Replaces Config completely; stores left in it from an earlier restore are dropped.
            Config = store;
        }

        /// <summary>
        /// Reads the primary article container only. See <see cref="Restore(IReadOnlyDevice)"/>.
        /// </summary>
        /// <param name="device"></param>
        public void RestorePrimary(IReadOnlyDevice device)
        {
            // Config is overwritten below in any case.
            Config ??= new List<ArticleStore>();

            // Restore every Article Store
            var store = new List<ArticleStore>();

            var articleContainers = device.GetContainers()
                .Where(x => x.ContainerType == PrimaryContainerType ||
                            x.ContainerType == "AdditionalPrimaryContainer"); // don't know why this is necessary, but keep it for safety

            foreach (var articleContainer in articleContainers)
            {
                var articleStore = RestoreArticleStore(articleContainer);
                store.Add(articleStore);
            }

            Config = store;
        }

        /// <summary>
        /// Reads the additional article containers only. See <see cref="Restore(IReadOnlyDevice)"/>.
        /// </summary>
        /// <param name="device"></param>
        public void RestoreAdditional(IReadOnlyDevice device)
        {
            var store = new List<ArticleStore>();

            var articleContainers = device.GetContainers()
                .Where(x => AdditionalContainerType.Contains(x.ContainerType));

            foreach (var articleContainer in articleContainers)
            {
                var articleStore = RestoreArticleStore(articleContainer);
                store.Add(articleStore);
            }
            // Appends to Config without clearing it, so calling it twice gives duplicate stores.
            // Config must be a List for AddRange to apply.
            Config.AddRange(store);
        }

        /// <summary>
        /// Returns the devices of the given type whose article configuration changed. When a
        /// primary type is set, only the primary type is checked and additional types are ignored.
        /// </summary>
        public virtual HashSet<string> WereArticleConfigChanges(string sizerDeviceType, GraphChangeSet changes)
        {
            var changedDevices = new HashSet<string>();
            if (!string.IsNullOrEmpty(PrimaryContainerType))
            {
                // The sets are unioned, so a device hit by several kinds of change appears once.
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesChangedInContainerUnderDevice(sizerDeviceType, PrimaryContainerType, changes));
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(sizerDeviceType, PrimaryContainerType, changes));
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(sizerDeviceType, PrimaryContainerType, changes));
                // this might be expensive, but simplifies the code
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetExtensions.AreArticleContainerPropertiesChangedInDevice(sizerDeviceType, changes, PrimaryContainerType, GetArticleStorePropertyNames(PrimaryContainerType).ToArray()));
                return changedDevices;
            }

            foreach (var containerType in AdditionalContainerType)
            {
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesChangedInContainerUnderDevice(sizerDeviceType, containerType, changes));
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(sizerDeviceType, containerType, changes));
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(sizerDeviceType, containerType, changes));
                // this might be expensive, but simplifies the code
                changedDevices.UnionWith(GraphChangeSetHelper.GraphChangeSetExtensions.AreArticleContainerPropertiesChangedInDevice(sizerDeviceType, changes, containerType, GetArticleStorePropertyNames(containerType).ToArray()));
            }

            return changedDevices;
        }

        /// <summary>
        /// Unlike the overload above, additional types are checked even when a primary type is set;
        /// the first hit returns.
        /// </summary>
        public virtual bool WereArticleConfigChanges(GraphChangeSet changes, string deviceId)
        {
            if (!string.IsNullOrEmpty(PrimaryContainerType))
            {
                if (GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesChangedInContainerUnderDevice(changes, PrimaryContainerType, deviceId)) { return true; }
                if (GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(changes, PrimaryContainerType, deviceId)) { return true; }
                if (GraphChangeSetHelper.GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(changes, PrimaryContainerType, deviceId)) { return true; }
                if (GraphChangeSetHelper.GraphChangeSetExtensions.AreArticleContainerPropertiesChangedInDevice(changes, deviceId, PrimaryContainerType, GetArticleStorePropertyNames(PrimaryContainerType).ToArray())) { return true; }
            }

            foreach (var containerType in AdditionalContainerType)
            {
                if (GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesChangedInContainerUnderDevice(changes, containerType, deviceId)) { return true; }
                if (GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(changes, containerType, deviceId)) { return true; }
                if (GraphChangeSetHelper.GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(changes, containerType, deviceId)) { return true; }
                if (GraphChangeSetHelper.GraphChangeSetExtensions.AreArticleContainerPropertiesChangedInDevice(changes, deviceId, containerType, GetArticleStorePropertyNames(containerType).ToArray())) { return true; }
            }

            return false;
        }

        #region abstract methods

        /// <summary>
        /// Method for initializing an  <see cref="ArticleWithQuantity"/> based on the passed IArticle
        /// </summary>
        /// <param name="article">the IArticle</param>
        /// <returns>the initialized ArticleWithQuantity</returns>
        protected abstract ArticleWithQuantity? ConstructOneArticle(IReadOnlyArticle article);

        /// <summary>
        /// Method for initializing an ArticleStoreWithProperties based on the passed eB compatible article container Most of the
        /// properties are store as IDF in the eB article container.
        /// </summary>
        /// <param name="container">article container providing the properties</param>
        /// <param name="store">the property store to be provided</param>
        protected abstract void RestoreArticleContainerProperties(IReadOnlyArticleContainer container, ArticleStoreProperties store);

        /// <summary>
        /// Method for initializing an ArticleStore based on the passed eB compatible article container.
        /// </summary>
        /// <param name="articleContainer">the article container providing the properties </param>
        /// <returns>the initialized article store used for storing the properties of the article container</returns>
        protected abstract ArticleStore RestoreArticleStore(IReadOnlyArticleContainer articleContainer);

        /// <summary>
        /// Method returning the list of the property names of the <see cref="ArticleStore"/> that can be present in PrimaryContainer of this device..
        /// </summary>
        /// <param name="containerType">the container type of the additional configuration </param>
        /// <returns></returns>
        protected virtual IEnumerable<string> GetArticleStorePropertyNames(string containerType)
        {
            // Base property names checked for container changes; overrides can add more for a
            // given container type.
            yield return "SubType";
            yield return "Name";
        }

        /// <summary>
        /// Method initializing an ArticleStoreWithProperties based on the article container type provided.This method needs to be overridden, if
        /// the store needs be initialised differently ins some context.
        /// </summary>
        /// <param name="containerType">container type of this additional configuration</param>
        /// <returns>the initialized article store used for storing the properties of the article container</returns>
        protected virtual ArticleStoreProperties CreateArticleStoreProperties(string containerType)
        {
            return new ArticleStoreProperties();
        }

        /// <summary>
        /// Method initialising an ArticleProperties. This method needs to be overridden, if the store
        /// needs be initialised differently in some context.
        /// </summary>
        /// <returns>the ArticleProperties used in an ArticleStoreWithProperties</returns>
        protected virtual ArticleProperties CreateArticleProperties()
        {
            return new ArticleProperties();
        }

        /// <summary>
        /// Method storing an ArticleProperties into the passed eB compatible article. This method needs to be overridden, if any ArticleProperties
        /// needs be stored differently in some context.
        /// </summary>
        /// <param name="article">the origin of the IArticle</param>
        /// <param name="properties">the properties used for the store</param>
        protected virtual void RestoreArticleProperties(IReadOnlyArticle article, ArticleProperties properties) { }

        /// <summary>
        /// Method storing an ArticleProperties into the passed eB compatible article type of the  parameter IArticle. This method needs to be overridden, if any ArticleProperties
        /// needs be stored differently in some context.
        /// </summary>
        /// <param name="article">the origin of the IArticle</param>
        /// <param name="properties">the properties used for the store</param>
        protected virtual void StoreArticleProperties(IArticle article, ArticleProperties properties) { }

        /// <summary>
        /// Method deleting an ArticleStore from the eB compatible article container passed as parameter. This method needs to be overridden if any ArticleStoreProperties
        /// have to be deleted differently from the passed container.
        /// </summary>
        /// <param name="container">the article container type of an IArticle.</param>
        protected virtual void DeleteArticleContainerProperties(IArticleContainer container) { }

        /// <summary>
        /// Method deleting an ArticleWithProperties from the eB compatible article passed as parameter. This method needs to be overridden if any ArticleWithProperties
        /// have to be deleted differently from the passed primary container.
        /// </summary>
        /// <param name="primaryContainer">the article container type of the ArticleWithProperties.</param>
        protected virtual void DeleteArticles(IArticleContainer primaryContainer) { }

        /// <summary>
        /// Method storing an ArticleStore into the eB compatible article container passed as parameter. This method needs to be overridden if the ArticleStoreProperties
        /// have to be stored differently into the passed container.
        /// </summary>
        /// <param name="container">the article container type of an IArticle.</param>
        /// <param name="store">the properties used for the stored object</param>
        protected virtual void StoreArticleContainerProperties(IArticleContainer container, ArticleStoreProperties store) { }

        /// <summary>
        /// Method storing a list ArticleWithProperties into the eB compatible article container passed as parameter. This method needs to be overridden if the ArticleWithProperties
        /// have to be stored differently into the passed container.
        /// </summary>
        /// <param name="container">the article container type of an IArticle.</param>
        /// <param name="articles">the properties used for the stored object</param>
        protected virtual void StoreArticlesInArticleContainer(IArticleContainer container, IList<ArticleWithProperties> articles) { }

        /// <summary>
        /// Method storing an ArticleWithProperties into the eB compatible article container passed as parameter (This method has to return the just
        /// stored article.) This method needs to be overridden if  ArticleWithProperties
        /// have to be stored differently into the passed container.
        /// </summary>
        /// <param name="container">the article container of the IArticle.</param>
        /// <param name="articleWithProp">the properties used for the stored object</param>
        /// <returns>the just stored IArticle</returns>
        protected virtual IArticle? StoreOneArticleInArticleContainer(IArticleContainer container, ArticleWithProperties articleWithProp) => null;

        #endregion
    }
}

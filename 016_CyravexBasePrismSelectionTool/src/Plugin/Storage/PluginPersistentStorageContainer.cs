/*
 * Hands out one persistent storage per Guid, each backed by the StructuredContext in the current
 * container whose Name parses to that Guid; the context is created on the first request. Storages
 * are cached in a concurrent map until SetContainer swaps the container, which clears the cache
 * and raises CurrentStorageChanged. As a change-tracking listener, it purges the stored data of
 * deleted business objects from every context in the current container.
 */
using Cyravex.ComponentModel;
using Cyravex.Plugin;
using Cyravex.Structures;
using System.Collections.Concurrent;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Storage
{
    public class PluginPersistentStorageContainer : IPluginStructuredContextContainer, IPersistentStorageContainer, IChangeTrackingListener, IDisposable
    {
        #region Fields

        private readonly ConcurrentDictionary<Guid, IPersistentStorage> _storageMap = new ConcurrentDictionary<Guid, IPersistentStorage>();
        private readonly PluginChangeTracker _changeTracker;
        /// <summary>
        /// Null until a container is available. While it is null, GetContext returns null and
        /// OnChange does nothing.
        /// </summary>
        private StructuredContextContainer? _currentContainer;

        #endregion
        #region Ctor

        public PluginPersistentStorageContainer(IChangeTrackingService changeTrackingService, Cyravex.Base.Services.IStructuredContextService structuredContextService)
        {
            _changeTracker = new PluginChangeTracker(changeTrackingService, null);
            _changeTracker.RegisterListener(this);
            _currentContainer = structuredContextService.StructuredContextContainer;
        }

        #endregion

        #region Private Methods

        private static bool ContextHasId(StructuredContext ctx, Guid id)
        {
            // A context whose Name is not a Guid never matches any id.
            return Guid.TryParse(ctx.Name, out var result) && result == id;
        }

        private StructuredContext? GetContext(Guid id)
        {
            if (_currentContainer == null) return null;

            var result = _currentContainer.Contexts.FirstOrDefault(ctx => ContextHasId(ctx, id));
            if (result == null)
            {
                result = new StructuredContext(id.ToString());
                _currentContainer.AddContext(result);
            }
            return result;
        }

        void IChangeTrackingListener.OnChange(GraphChangeSet changes)
        {
            if (_currentContainer == null)
                return;

            foreach (var context in _currentContainer.Contexts)
            {
                // A temporary storage wraps each context only to run the removal, so contexts
                // without a cached storage are purged too.
                var storage = new PluginPersistentStorage(context);
                storage.RemoveDataForDeletedBusinessObjects(changes);
            }
        }

        #endregion
        #region Public Methods

        public IPersistentStorage GetStorage(Guid id)
        {
            // The first request for an id finds or creates its context; later requests return the
            // cached storage until SetContainer clears the cache.
            return _storageMap.GetOrAdd(id, i => new PluginPersistentStorage(GetContext(i)));
        }

        public bool HasStorage(Guid id)
        {
            // True only for ids requested through GetStorage since the last SetContainer, not for
            // every context present in the container.
            return _storageMap.ContainsKey(id);
        }

        public IEnumerable<IPersistentStorage> GetAllStorages()
        {
            return _storageMap.Values;
        }

        #endregion

        #region Public Events

        public event EventHandler? CurrentStorageChanged;

        #endregion
        #region Implementation of IStructuredContextContainer

        public void SetContainer(StructuredContextContainer container)
        {
            _currentContainer = container;
            // Marks the newly set container as unmodified before any storage writes to it.
            if (_currentContainer != null)
                _currentContainer.HasChanged = false;
            // Storages handed out earlier keep their old contexts. Clearing the cache makes later
            // GetStorage calls bind to the new container.
            _storageMap.Clear();
            CurrentStorageChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
        #region Implementation of IDisposable

        public void Dispose()
        {
            _changeTracker.UnregisterListener(this);
            _changeTracker.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

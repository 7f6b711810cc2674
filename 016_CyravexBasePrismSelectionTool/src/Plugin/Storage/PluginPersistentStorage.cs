/*
 * Stores JSON-serialized values by business object id and key inside a StructuredContext. Each id
 * becomes a Group, and null or whitespace ids share the "#generic" group. Each key becomes a
 * Category in that group, and the value is the Name of the category's single Element.
 * SetValueInternal, Remove and Clear edit that tree and then notify listeners, which are
 * registered per object id or globally. MakeBatchChanges turns per-call notification off and sends
 * the whole batch at once. One static lock shared by all instances guards the tree and the
 * listener lists, and listener exceptions are logged instead of propagated.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Structures;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Serialization;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Storage
{
    internal class PluginPersistentStorage : IPersistentStorage
    {
        #region Fields

        /// <summary>
        /// Static, so every storage instance, whatever its context, goes through the same lock.
        /// Monitor locks are reentrant, which lets public methods call each other and the locking
        /// helpers on the same thread.
        /// </summary>
        private static readonly object SyncRoot = new object();
        private readonly StructuredContext _context;
        /// <summary>
        /// Listeners keyed by business object id. A list is created on the first registration for
        /// an id and stays in the dictionary after all its listeners are unregistered.
        /// </summary>
        private readonly Dictionary<string, List<IPersistentStorageChangeListener>> _changeListeners = new Dictionary<string, List<IPersistentStorageChangeListener>>();
        private readonly List<IPersistentStorageChangeListener> _globalChangeListeners = new List<IPersistentStorageChangeListener>();
        /// <summary>
        /// False only while MakeBatchChanges runs, so SetValueInternal and Remove skip their
        /// single-change notifications and the batch is announced once at its end.
        /// </summary>
        private bool _raiseEvents = true;

        /// <summary>
        /// Group used when no object id is given. GetGroups filters it out, so GetBusinessObjectIds
        /// lists only real object ids.
        /// </summary>
        internal const string GenericGroupName = "#generic";

        #endregion

        #region ctor

        public PluginPersistentStorage(StructuredContext context)
        {
            _context = context;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Matches the category by exact name. With createIfMissing false, a missing category
        /// yields null instead of being added, and the read and remove paths rely on that.
        /// </summary>
        private Category GetCategory(Group group, string key, bool createIfMissing = true)
        {
            lock (SyncRoot)
            {
                var result = group.Categories.FirstOrDefault(c => c.Name == key);
                if (result == null && createIfMissing)
                {
                    result = new Category(key);
                    group.AddCategory(result);
                }
                return result;
            }
        }

        /// <summary>
        /// A null id selects the global list, and an id nobody registered for yields an empty
        /// sequence rather than null.
        /// </summary>
        private IEnumerable<IPersistentStorageChangeListener> GetChangeListeners(string? objectId)
        {
            if (objectId == null)
                return _globalChangeListeners;

            if (_changeListeners.TryGetValue(objectId, out var result))
                return result;

            return Enumerable.Empty<IPersistentStorageChangeListener>();
        }

        private Group GetGroup(string? objectId, bool createIfMissing = true)
        {
            // Null, empty and whitespace ids all map to the generic group, so SetValue("  ", "k",
            // 1) and SetValue("k", 1) write the same slot.
            var groupName = !string.IsNullOrWhiteSpace(objectId)
                ? objectId
                : GenericGroupName;

            lock (SyncRoot)
            {
                // With a null context no group is found or created, and null is returned even when
                // createIfMissing is true.
                var result = _context?.Groups.FirstOrDefault(g => g.Name == groupName);
                if (result == null && createIfMissing)
                {
                    result = new Group(groupName);
                    _context?.AddGroup(result);
                }

                return result;
            }
        }

        private IEnumerable<Group> GetGroups()
        {
            lock (SyncRoot)
            {
                return _context.Groups.Where(g => g.Name != GenericGroupName);
            }
        }

        /// <summary>
        /// Flattens every removed article container, article, device, group and network into one
        /// sequence of accessors, whose Id values are then matched against group names.
        /// </summary>
        private static IEnumerable<IReadOnlyAccessor> GetRemoves(GraphChangeSet changes)
        {
            return YieldMany<IReadOnlyAccessor>(
                changes.RemovedArticleContainers.Select(x => x.ArticleContainer),
                changes.RemovedArticles.Select(x => x.Article),
                changes.RemovedDevices.Select(x => x.Device),
                changes.RemovedGroups.Select(x => x.Group),
                changes.RemovedNetworks);
        }

        /// <summary>
        /// Used for Clear, which affects every object. It calls each per-object listener and then
        /// each global listener with the same changes, whatever ids they registered for. The ToList
        /// copies let a listener register or unregister from inside OnChanges without disturbing
        /// the enumeration.
        /// </summary>
        private void NotifyAllListeners(IReadOnlyCollection<PersistentStorageChange> changes)
        {
            foreach (var dom in _changeListeners.Values.ToList())
            {
                foreach (var lstnr in dom.ToList())
                {
                    try
                    {
                        lstnr.OnChanges(changes);
                    }
                    catch (Exception ex)
                    {
                        GLog.Error(ex, $"Exception in {lstnr.GetType().AssemblyQualifiedName} during OnChanges()");
                    }
                }
            }

            foreach (var lstnr in _globalChangeListeners.ToList())
            {
                try
                {
                    lstnr.OnChanges(changes);
                }
                catch (Exception ex)
                {
                    GLog.Error(ex, $"Exception in {lstnr.GetType().AssemblyQualifiedName} during OnChanges()");
                }
            }
        }

        /// <summary>
        /// Each listener receives the whole collection, not only the changes for its own id. For
        /// example, changes for ids A, A and null give the domains A and null after Distinct, so
        /// A's listeners run once and the global listeners run once. A listener registered both for
        /// A and globally runs twice.
        /// </summary>
        private void NotifyListeners(IReadOnlyCollection<PersistentStorageChange> changes)
        {
            var domains = new List<string?>();
            domains.AddRange(changes.Select(c => c.BusinessObjectId));
            domains.Add(null); // for the global domain

            foreach (var id in domains.Distinct())
            {
                foreach (var lstnr in GetChangeListeners(id).ToList())
                {
                    try
                    {
                        lstnr.OnChanges(changes);
                    }
                    catch (Exception ex)
                    {
                        GLog.Error(ex, $"Exception in {lstnr.GetType().AssemblyQualifiedName} during OnChanges()");
                    }
                }
            }
        }

        /// <summary>
        /// Called for change-tracking events. Every group named after a removed business object's
        /// Id is dropped together with all its keys, and no listener is told about these removals.
        /// </summary>
        internal void RemoveDataForDeletedBusinessObjects(GraphChangeSet changes)
        {
            lock (SyncRoot)
            {
                foreach (var remove in GetRemoves(changes))
                {
                    var target = _context?.Groups?.FirstOrDefault(g => g.Name == remove.Id);
                    if (target != null)
                        _context.RemoveGroup(target);
                }
            }
        }

        /// <summary>
        /// Replaces rather than appends, so a category holds at most one element, the serialized
        /// value.
        /// </summary>
        private void SetElementValue(Category category, string value)
        {
            lock (SyncRoot)
            {
                foreach (var element in category.Elements.ToList())
                    category.RemoveElement(element);

                category.AddElement(new Element { Name = value });
            }
        }

        private void SetValueInternal<TValue>(string key, TValue value, string? businessObjectId = null)
        {
            lock (SyncRoot)
            {
                var group = GetGroup(businessObjectId);
                var cat = GetCategory(group, key);
                // Measured before the overwrite, so it is true only when the key had no element
                // yet. The raised change reports it as New.
                var isNew = !cat.Elements.Any();
                // Every type goes through JSON, so the int 5 is stored as 5 and the string abc as
                // "abc" with its quotes. GetValue reverses this with the type the caller requests.
                var json = JsonConvert.SerializeObject(value);
                SetElementValue(cat, json);

                // Skipped inside MakeBatchChanges, which reports the caller's own change objects
                // instead.
                if (_raiseEvents)
                {
                    var change = new PersistenStorageValueChange(key, value, businessObjectId) { New = isNew };
                    NotifyListeners(new[] { change });
                }
            }
        }

        /// <summary>
        /// Concatenates the sequences lazily in argument order.
        /// </summary>
        private static IEnumerable<T> YieldMany<T>(params IEnumerable<T>[] sequences)
        {
            return sequences.SelectMany(sequence => sequence);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unlike Remove and SetValueInternal, this notifies even while _raiseEvents is false, so a
        /// clear inside a batch is reported here and again with the batch.
        /// </summary>
        public void Clear()
        {
            lock (SyncRoot)
            {
                // Without a context there is nothing to clear, and no listener is notified.
                if (_context == null)
                    return;

                // The name is kept across the clear because the container finds a context by
                // parsing its Name as the storage Guid.
                var name = _context.Name;
                _context.Clear();
                _context.Name = name;

                var change = PersistentStorageChange.Clear();
                NotifyAllListeners(new[] { change });
            }
        }

        public IEnumerable<string> GetBusinessObjectIds()
        {
            return GetGroups().Select(g => g.Name);
        }

        /// <summary>
        /// Forwards the accessor's Id to the id-based overload.
        /// </summary>
        public TValue GetValue<TValue>(IReadOnlyAccessor businessObject, string key)
        {
            return GetValue<TValue>(businessObject.Id, key);
        }

        /// <summary>
        /// Throws KeyNotFoundException when the group, the category or the element is missing, and
        /// InvalidDataException when the stored JSON cannot be converted to TValue. Lookups here
        /// never create groups or categories.
        /// </summary>
        public TValue GetValue<TValue>(string? objectId, string key)
        {
            string json;
            lock (SyncRoot)
            {
                var group = GetGroup(objectId, false);
                if (group == null)
                    throw new KeyNotFoundException();

                var cat = GetCategory(group, key, false);
                if (cat == null)
                    throw new KeyNotFoundException();

                // Only the JSON text is read under the lock; deserialization happens after the
                // lock is released.
                json = cat.Elements.FirstOrDefault()?.Name;
            }
            if (json == null)
                throw new KeyNotFoundException();

            try
            {
                return JsonConvert.DeserializeObject<TValue>(json);
            }
            catch (JsonException ex)
            {
                throw new InvalidDataException($"Failed to parse stored value as given type", ex);
            }
        }

        /// <summary>
        /// Reads from the generic group.
        /// </summary>
        public TValue GetValue<TValue>(string key)
        {
            return GetValue<TValue>((string?)null, key);
        }

        public bool HasValue(IReadOnlyAccessor businessObject, string key)
        {
            return HasValue(businessObject?.Id, key);
        }

        /// <summary>
        /// True only if an element with a non-empty name exists. Because values are stored as JSON,
        /// even an empty string is kept as two quote characters and counts as present.
        /// </summary>
        public bool HasValue(string? objectId, string key)
        {
            lock (SyncRoot)
            {
                var group = GetGroup(objectId, false);
                if (group == null)
                    return false;

                var cat = GetCategory(group, key, false);
                var element = cat?.Elements.FirstOrDefault()?.Name;
                return !string.IsNullOrEmpty(element);
            }
        }

        public bool HasValue(string key)
        {
            return HasValue((string?)null, key);
        }

        /// <summary>
        /// Applies the changes in order with per-call notifications off, then sends the full list
        /// once to the listeners of every id it contains and to the global ones. Changes of any
        /// other type are skipped but still included in that notification.
        /// </summary>
        public void MakeBatchChanges(IEnumerable<PersistentStorageChange> changes)
        {
            lock (SyncRoot)
            {
                _raiseEvents = false;
                var changesList = changes.ToList();
                foreach (var change in changesList)
                {
                    var removeChange = change as PersistentStorageRemoveChange;
                    var valueChange = change as PersistenStorageValueChange;
                    var clearChange = change as PersistentStorageClearChange;

                    if (removeChange != null)
                    {
                        Remove(removeChange.BusinessObjectId, removeChange.Key);
                    }
                    else if (valueChange != null)
                    {
                        // New is set on the caller's change object from the state before this
                        // write, because SetValueInternal raises no change of its own during a
                        // batch.
                        valueChange.New = !this.HasValue(valueChange.BusinessObjectId, valueChange.Key);
                        SetValueInternal(valueChange.Key, valueChange.Value, valueChange.BusinessObjectId);
                    }
                    else if (clearChange != null)
                    {
                        Clear();
                    }
                }

                _raiseEvents = true;
                NotifyListeners(changesList);
            }
        }

        public void RegisterChangeListener(IPersistentStorageChangeListener listener)
        {
            RegisterChangeListener(listener, (string?)null);
        }

        public void RegisterChangeListener(IPersistentStorageChangeListener listener, IReadOnlyAccessor businessObject)
        {
            ArgumentNullException.ThrowIfNull(businessObject, nameof(businessObject));
            RegisterChangeListener(listener, businessObject.Id);
        }

        /// <summary>
        /// A null id registers globally; otherwise the list for that id is created on demand. The
        /// same listener can be added more than once and is then called once per registration.
        /// </summary>
        public void RegisterChangeListener(IPersistentStorageChangeListener listener, string? objectId)
        {
            ArgumentNullException.ThrowIfNull(listener, nameof(listener));

            lock (SyncRoot)
            {
                List<IPersistentStorageChangeListener> listeners;
                if (objectId == null)
                {
                    listeners = _globalChangeListeners;
                }
                else
                {
                    if (!_changeListeners.TryGetValue(objectId, out listeners))
                    {
                        listeners = new List<IPersistentStorageChangeListener>();
                        _changeListeners.Add(objectId, listeners);
                    }
                }
                listeners.Add(listener);
            }
        }

        /// <summary>
        /// A null business object removes from the generic group.
        /// </summary>
        public void Remove(IReadOnlyAccessor businessObject, string key)
        {
            Remove(businessObject?.Id, key);
        }

        /// <summary>
        /// Deletes the key's category, then deletes the group itself once it has no categories
        /// left. The remove change is raised even when nothing was stored under the key.
        /// </summary>
        public void Remove(string? objectId, string key)
        {
            lock (SyncRoot)
            {
                var group = GetGroup(objectId, false);
                if (group != null)
                {
                    var cat = GetCategory(group, key, false);
                    if (cat != null)
                    {
                        foreach (var elem in cat.Elements.ToList())
                            cat.RemoveElement(elem);

                        group.RemoveCategory(cat);
                    }
                    if (!group.Categories.Any())
                    {
                        _context.RemoveGroup(group);
                    }
                }
                if (!_raiseEvents)
                    return;

                var change = PersistentStorageChange.Remove(objectId, key);
                NotifyListeners(new[] { change });
            }
        }

        public void Remove(string key)
        {
            Remove((string?)null, key);
        }

        /// <summary>
        /// Every SetValue overload forwards to SetValueInternal. A null business object or id
        /// writes to the generic group.
        /// </summary>
        public void SetValue(string? objectId, string key, long value)
        {
            SetValueInternal(key, value, objectId);
        }

        public void SetValue(string key, long value)
        {
            SetValueInternal(key, value, null);
        }

        public void SetValue(IReadOnlyAccessor businessObject, string key, double value)
        {
            SetValueInternal(key, value, businessObject?.Id);
        }

        public void SetValue(string? objectId, string key, double value)
        {
            SetValueInternal(key, value, objectId);
        }

        public void SetValue(string key, double value)
        {
            SetValueInternal(key, value, null);
        }

        public void SetValue(IReadOnlyAccessor businessObject, string key, ISerializable value)
        {
            SetValueInternal(key, value, businessObject?.Id);
        }

        public void SetValue(string? objectId, string key, ISerializable value)
        {
            SetValueInternal(key, value, objectId);
        }

        public void SetValue(string key, ISerializable value)
        {
            SetValueInternal(key, value, null);
        }

        public void SetValue(IReadOnlyAccessor businessObject, string key, string value)
        {
            SetValueInternal(key, value, businessObject?.Id);
        }

        public void SetValue(string? objectId, string key, string value)
        {
            SetValueInternal(key, value, objectId);
        }

        public void SetValue(string key, string value)
        {
            SetValueInternal(key, value, null);
        }

        public void SetValue(IReadOnlyAccessor businessObject, string key, bool value)
        {
            SetValueInternal(key, value, businessObject?.Id);
        }

        public void SetValue(string? objectId, string key, bool value)
        {
            SetValueInternal(key, value, objectId);
        }

        public void SetValue(string key, bool value)
        {
            SetValueInternal(key, value, null);
        }

        public void SetValue(IReadOnlyAccessor businessObject, string key, int value)
        {
            SetValueInternal(key, value, businessObject?.Id);
        }

        public void SetValue(string? objectId, string key, int value)
        {
            SetValueInternal(key, value, objectId);
        }

        public void SetValue(string key, int value)
        {
            SetValueInternal(key, value, null);
        }

        public void SetValue(IReadOnlyAccessor businessObject, string key, long value)
        {
            SetValueInternal(key, value, businessObject?.Id);
        }

        public bool TryGetValue<TValue>(IReadOnlyAccessor businessObject, string key, out TValue value)
        {
            return TryGetValue(businessObject?.Id, key, out value);
        }

        /// <summary>
        /// HasValue and GetValue run under one hold of the lock, so the key cannot vanish between
        /// the check and the read. A stored value of the wrong type still makes GetValue throw
        /// InvalidDataException rather than return false.
        /// </summary>
        public bool TryGetValue<TValue>(string? objectId, string key, out TValue value)
        {
            lock (SyncRoot)
            {
                if (!HasValue(objectId, key))
                {
                    value = default;
                    return false;
                }
                value = GetValue<TValue>(objectId, key);
                return true;
            }
        }

        public bool TryGetValue<TValue>(string key, out TValue value)
        {
            return TryGetValue((string?)null, key, out value);
        }

        /// <summary>
        /// Removes one registration of the listener from each per-id list and from the global list.
        /// A listener added several times needs as many calls.
        /// </summary>
        public void UnregisterChangeListener(IPersistentStorageChangeListener listener)
        {
            ArgumentNullException.ThrowIfNull(listener, nameof(listener));

            lock (SyncRoot)
            {
                foreach (var listeners in _changeListeners.Values)
                {
                    listeners.Remove(listener);
                }
                _globalChangeListeners.Remove(listener);
            }
        }

        #endregion
    }
}

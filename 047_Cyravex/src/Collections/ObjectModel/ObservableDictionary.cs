/*
 * Wraps a plain Dictionary and turns each change into a CollectionChanged event carrying
 * KeyValuePair items, followed by a PropertyChanged event for Count. All writes pass through Add
 * or Remove, which raise these events. The indexer setter and Clear are built on top of Add and
 * Remove, so every listener sees one event per entry. Reads go straight to the inner dictionary
 * and raise nothing.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Cyravex.Collections.ObjectModel
{
    /// <summary>
    /// Dictionary that reports adds, replacements, removals and clearing as collection changes.
    /// </summary>
    [Serializable]
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// The handlers are not serialized along with the entries, so a deserialized instance
        /// starts with no listeners.
        /// </summary>
        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public TValue this[TKey key]
        {
            get { return _dictionary[key]; }
            set
            {
                // For an existing key, a single Replace event carries the new pair as the new item
                // and the previous pair as the old item, and Count stays the same.
                if (_dictionary.TryGetValue(key, out var oldValue))
                {
                    _dictionary[key] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                        new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, oldValue)));
                }
                else
                {
                    // For a new key, the call goes through Add, so listeners get an Add event
                    // rather than Replace.
                    Add(key, value);
                }
            }
        }

        public ICollection<TKey> Keys => _dictionary.Keys;

        public ICollection<TValue> Values => _dictionary.Values;

        public int Count => _dictionary.Count;

        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value)
        {
            // Dictionary.Add throws on a duplicate key before the event line runs, so a failed add
            // raises no event.
            _dictionary.Add(key, value);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public void Clear()
        {
            // An empty dictionary returns at once and raises no events at all.
            if (_dictionary.Count == 0)
            {
                return;
            }

            // Each entry is reported as removed, so listeners learn which keys went away.
            foreach (var key in _dictionary.Keys.ToList())
            {
                // Remove changes _dictionary, so the keys are copied to a list first. Removing
                // while enumerating the live Keys collection would throw.
                Remove(key);
            }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Contains(item);

        public bool ContainsKey(TKey key) => _dictionary.ContainsKey(key);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _dictionary.GetEnumerator();

        public bool Remove(TKey key)
        {
            if (!_dictionary.TryGetValue(key, out var value))
            {
                return false;
            }

            _dictionary.Remove(key);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, value)));
            return true;
        }

        /// <summary>
        /// Removes the entry only when both the key and the value match the stored pair. For key 1
        /// mapped to "a", the pair (1, "b") leaves the dictionary unchanged and returns false.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        public bool TryGetValue(TKey key, out TValue value) => _dictionary.TryGetValue(key, out value);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
            // PropertyChanged for Count is raised after every change, including Replace, where the
            // count stays the same.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
        }
    }
}

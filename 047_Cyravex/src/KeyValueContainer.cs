using System.Runtime.Serialization;
using Cyravex.Collections.ObjectModel;
using Cyravex.ComponentModel;

namespace Cyravex
{
    /// <summary>
    /// Container of free properties addressed by key; reports each change as an object change.
    /// </summary>
    public interface IKeyValueContainer<TKey, TValue> : INotifyObjectChanged
    {
        TValue this[TKey key] { get; set; }

        void AddProperty(TKey key, TValue value);

        bool ContainsKey(TKey key);

        bool RemoveProperty(TKey key);

        void ClearProperties();

        IDictionary<TKey, TValue> GetPropertyDictionary();
    }

    /// <summary>
    /// A key/value container that carries an identifier of its own.
    /// </summary>
    public interface IIdentifiableKeyValueContainer<TId, TKey, TValue> : IKeyValueContainer<TKey, TValue>, IIdentifiable<TId>
    {
    }

    /// <summary>
    /// Keeps free properties in an observable dictionary; a missing key reads as the default
    /// value, and setting a value the container does not allow throws.
    /// </summary>
    [Serializable]
    public class KeyValueContainer<TKey, TValue> : IKeyValueContainer<TKey, TValue>, ICloneableAndUpdateable, ISerializable
    {
        private const string PropertiesName = "Properties";

        [NonSerialized]
        private ObjectChangedEventHandler _objectChanged;

        public KeyValueContainer()
        {
            Properties = new ObservableDictionary<TKey, TValue>();
            Properties.CollectionChanged += OnPropertiesCollectionChanged;
        }

        protected KeyValueContainer(SerializationInfo info, StreamingContext context) : this()
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            var properties = (KeyValuePair<TKey, TValue>[])info.GetValue(PropertiesName, typeof(KeyValuePair<TKey, TValue>[]));
            foreach (var property in properties)
            {
                Properties[property.Key] = property.Value;
            }
        }

        public event ObjectChangedEventHandler ObjectChanged
        {
            add { _objectChanged += value; }
            remove { _objectChanged -= value; }
        }

        public ObservableDictionary<TKey, TValue> Properties { get; }

        public TValue this[TKey key]
        {
            get { return Properties.TryGetValue(key, out var value) ? value : default(TValue); }
            set
            {
                if (!IsAllowedValue(value))
                {
                    throw new ArgumentException($"value of type {value?.GetType()} is not allowed for key {key}");
                }

                Properties[key] = value;
            }
        }

        public void AddProperty(TKey key, TValue value)
        {
            this[key] = value;
        }

        public bool ContainsKey(TKey key)
        {
            return Properties.ContainsKey(key);
        }

        public virtual bool RemoveProperty(TKey key)
        {
            return Properties.Remove(key);
        }

        public void ClearProperties()
        {
            Properties.Clear();
        }

        public IDictionary<TKey, TValue> GetPropertyDictionary()
        {
            return Properties;
        }

        protected virtual bool IsAllowedValue(object value)
        {
            return true;
        }

        protected virtual void OnPropertiesCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            InvokeObjectChanged(new ObjectChangedEventArgs(this, Properties, e));
        }

        private void OnPropertiesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertiesCollectionChanged(e);
        }

        protected virtual void InvokeObjectChanged(ObjectChangedEventArgs args)
        {
            _objectChanged?.Invoke(this, args);
        }

        public virtual object Clone()
        {
            var clone = (KeyValueContainer<TKey, TValue>)Activator.CreateInstance(GetType());
            clone.Update(this);
            return clone;
        }

        public virtual void Update(object obj)
        {
            if (!(obj is KeyValueContainer<TKey, TValue> other))
            {
                throw new ArgumentOutOfRangeException(nameof(obj));
            }

            Properties.Clear();
            foreach (var property in other.Properties)
            {
                Properties[property.Key] = property.Value;
            }
        }

        /// <summary>
        /// Releases the listeners of this container.
        /// </summary>
        public virtual void Dispose()
        {
            _objectChanged = null;
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(PropertiesName, Properties.ToArray(), typeof(KeyValuePair<TKey, TValue>[]));
        }
    }

    /// <summary>
    /// A key/value container with an identifier drawn from its key generator and a converter for
    /// values given as text.
    /// </summary>
    [Serializable]
    public class IdentifiableKeyValueContainer<TId, TKey, TValue> : KeyValueContainer<TKey, TValue>, IIdentifiableKeyValueContainer<TId, TKey, TValue>
    {
        private TId _id;

        public IdentifiableKeyValueContainer(IKeyGenerator<TId> keyGenerator, IValueConverter<string, TValue> valueConverter, bool initializeId = true)
        {
            KeyGenerator = keyGenerator;
            ValueConverter = valueConverter;
            if (initializeId && keyGenerator != null)
            {
                Id = keyGenerator.GenerateKey();
            }
        }

        protected IdentifiableKeyValueContainer(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [field: NonSerialized]
        public IKeyGenerator<TId> KeyGenerator { get; }

        [field: NonSerialized]
        public IValueConverter<string, TValue> ValueConverter { get; }

        public virtual TId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Containers of the same type are equal when their identifiers are, so copies of an element
        /// (e.g. read back from a saved graph) stand for the same element.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj)
                || (obj != null && obj.GetType() == GetType() && Id != null && Id.Equals(((IdentifiableKeyValueContainer<TId, TKey, TValue>)obj).Id));
        }

        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }
    }

    /// <summary>
    /// Creates unique string keys (a new Guid per key).
    /// </summary>
    [Serializable]
    public class KeyGenerator : IKeyGenerator<string>
    {
        public static string GenerateKey()
        {
            return Guid.NewGuid().ToString();
        }

        string IKeyGenerator<string>.GenerateKey()
        {
            return GenerateKey();
        }
    }

    /// <summary>
    /// An object that can be cloned and brought to the state of another one.
    /// </summary>
    public interface ICloneableAndUpdateable : ICloneable, IUpdateable
    {
    }
}

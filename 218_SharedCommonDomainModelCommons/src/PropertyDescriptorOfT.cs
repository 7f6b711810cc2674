namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Typed key of a property in a <see cref="PropertyStorage"/>: the key name together with the value type T.
    /// </summary>
    /// <typeparam name="T">Type of the property value.</typeparam>
    public sealed record PropertyDescriptor<T> : PropertyDescriptor
    {
        public PropertyDescriptor(string key) : base(key, typeof(T))
        {
        }

        /// <summary>
        /// Whether a value of the given runtime type may be stored under this descriptor; a null type
        /// (null value) is supported where T can hold null.
        /// </summary>
        public bool SupportsType(Type type)
        {
            if (type == null)
            {
                return !typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null;
            }

            return typeof(T).IsAssignableFrom(type);
        }
    }
}

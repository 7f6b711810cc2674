using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Represents a storage for properties.
    /// A storage contains properties of different types, from different namespaces, and from different owners.
    /// </summary>
    /// <seealso cref="PropertyDescriptor"/>
    public interface IReadOnlyPropertyStorage : IEnumerable<KeyValuePair<PropertyDescriptor, object>>, ICloneable<IReadOnlyPropertyStorage>
    {
        /// <summary>
        /// Checks whether the storage contains a value for the given property descriptor.
        /// </summary>
        /// <remarks>
        /// Allows storing value <code>null</code>, which can be obtained via <see cref="TryGet"/>.
        /// </remarks>
        bool Contains(PropertyDescriptor descriptor);

        /// <summary>
        /// Tries to get a property value from the storage.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="descriptor">The property to get.</param>
        /// <param name="value">The result value.</param>
        /// <returns>True, if a value has been set explicitly, otherwise false.</returns>
        bool TryGet<T>(PropertyDescriptor<T> descriptor, out T value);

        /// <summary>
        /// Gets a property value from the storage, or the default value for the property type, if not set.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="descriptor">The property to get.</param>
        /// <returns>The property value if set, otherwise the default value of the property type.</returns>
        T GetOrDefault<T>(PropertyDescriptor<T> descriptor);

        /// <summary>
        /// Gets a property value from the storage, or a user-defined default value.
        /// </summary>
        /// <typeparam name="T">The type of the property value.</typeparam>
        /// <param name="descriptor">The property to get.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The property value if set, otherwise the default value.</returns>
        T GetOrDefault<T>(PropertyDescriptor<T> descriptor, T defaultValue);
    }
}

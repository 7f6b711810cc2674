using Newtonsoft.Json;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Container class to store item properties.
    /// </summary>
    public class PropertyContainer : IEquatable<PropertyContainer>, ICloneable<PropertyContainer>
    {
        /// <summary>
        /// Gets or sets the item identifier.
        /// </summary>
        [JsonIgnore]
        public string ItemId { get; set; } = string.Empty;

        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainer"/> class.
        /// </summary>
        public PropertyContainer()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainer"/> class.
        /// </summary>
        /// <param name="copy">the source instance.</param>
        protected PropertyContainer(PropertyContainer copy)
        {
            // Derived types chain here to copy base state. Only ItemId lives at this level.
            this.ItemId = copy.ItemId;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A new instance.
        /// </returns>
        public PropertyContainer Clone()
        {
            // This always builds a plain PropertyContainer. Clone is not virtual, so a derived
            // instance cloned through this type loses its own members.
            return new PropertyContainer(this);
        }
        #endregion

        #region IEquatable<T>
        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            return this.Equals(obj as PropertyContainer);
        }

        /// <inheritdoc/>
        public bool Equals(PropertyContainer? other)
        {
            // Equality rests on ItemId alone. ItemId is skipped by Json serialization, so
            // deserialized containers share the default id and compare equal until it is set.
            return other != null && this.ItemId == other.ItemId;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return HashCode.Combine(this.ItemId);
        }
        #endregion
    }
}

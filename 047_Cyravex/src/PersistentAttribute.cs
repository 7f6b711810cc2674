using System;

namespace Cyravex
{
    /// <summary>
    /// Identifies a property of an object requiring persistence.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class PersistentAttribute : Attribute
    {
        /// <summary>
        /// Defaults to true, so a bare [Persistent] means the property is persisted.
        /// </summary>
        private Boolean _persistInFile = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistentAttribute" /> class.
        /// </summary>
        public PersistentAttribute()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistentAttribute" /> class with the property pointed by <paramref name="typeProperty" />.
        /// </summary>
        /// <param name="typeProperty">The property pointing to the type required to instantiate.</param>
        public PersistentAttribute(String typeProperty)
        {
            // A non-empty value marks the property as complex; see IsComplexType.
            this.TypeProperty = typeProperty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistentAttribute" /> class with the value indicating if needs to persist.
        /// </summary>
        /// <param name="persistInFile">
        /// <see langword="true" /> if the property requires persistence;
        /// <see langword="false" /> otherwise.
        /// </param>
        public PersistentAttribute(Boolean persistInFile)
        {
            this.PersistInFile = persistInFile;
        }

        /// <summary>
        /// Gets a value indicating whether this instance of property is complex type.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if this instance of property is complex type;
        /// otherwise, <see langword="false" />.
        /// </value>
        public Boolean IsComplexType
        {
            get
            {
                // Both null and "" mean the property is not complex.
                return !String.IsNullOrEmpty(this.TypeProperty);
            }
        }

        /// <summary>
        /// Gets the type of the property pointed by <seealso cref="TypeProperty" />.
        /// </summary>
        /// <value>
        /// The property pointing to the type required to instantiate.
        /// </value>
        public String TypeProperty { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the property requires persistence.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if the property requires persistence;
        /// <see langword="false" /> otherwise.
        /// </value>
        public Boolean PersistInFile
        {
            get { return this._persistInFile; }
            set { this._persistInFile = value; }
        }
    }
}

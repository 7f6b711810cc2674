namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Abstract base class for generic and non-generic <see cref="PropertyDescriptor{T}"/>.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Key, nq}")]
    public abstract record PropertyDescriptor
    {
        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptor"/> class.
        /// </summary>
        /// <param name="Key">The key / name of the property.</param>
        /// <param name="ValueType">Type of the property value.</param>
        protected PropertyDescriptor(string Key, Type ValueType)
        {
            // Both values are getter-only, so a with-expression cannot change them. They make up
            // the record's value equality, which lets a descriptor serve as a dictionary key.
            this.Key = Key;
            this.ValueType = ValueType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDescriptor"/> class.
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The copy source.</param>
        protected PropertyDescriptor(PropertyDescriptor original)
        {
            // This replaces the record's generated copy constructor, so with-expressions and
            // derived copies run through it. Any member added to this record must be copied here
            // too.
            this.Key = original.Key;
            this.ValueType = original.ValueType;
        }
        #endregion

        #region Props 

        /// <summary>
        ///  Gets the key / name of the property.
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        public Type ValueType { get; }
        #endregion

        #region Methods

        /// <summary>
        /// Deconstructs this instance into its key and value type.
        /// </summary>
        /// <param name="Key">The key / name of the property.</param>
        /// <param name="ValueType">Type of the property value.</param>
        public void Deconstruct(out string Key, out Type ValueType)
        {
            // This allows positional deconstruction, e.g. var (key, type) = descriptor.
            Key = this.Key;
            ValueType = this.ValueType;
        }
        #endregion
    }
}

using System;
using System.Runtime.Serialization;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Implements a Boolean value with fields realizing the "pin" of a data field.
    /// [DMT-918]
    /// </summary>
    [Serializable]
    public class PinableBool : ICloneable<PinableBool>, ISerializable, IEquatable<PinableBool>
    {
        private bool _value;

        /// <summary>
        /// The value to be stored in the pinable bool value.
        /// </summary>
        public virtual bool Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// If the field is editable or locked.
        /// </summary>
        public virtual bool IsEditable { get; set; }

        /// <summary>
        /// Creates a copy of this <seealso cref="PinableBool"/>.
        /// </summary>
        /// <returns>Copy of <seealso cref="PinableBool"/>.</returns>
        public PinableBool Clone()
        {
            // This is a member-wise copy. Only Value and IsEditable exist, so the copy is always
            // Equals to the source.
            return new PinableBool
            {
                Value = Value,
                IsEditable = IsEditable
            };
        }

        public PinableBool(bool value, bool isEditable)
        {
            Value = value;
            IsEditable = isEditable;
        }

        /// <summary>
        /// Constructor to deserialize <seealso cref="PinableBool"/> after deserialization
        /// </summary>
        /// <param name="info">Collection of serialized properties of the <seealso cref="PinableBool"/> class.</param>
        /// <param name="context">Context during deserialization</param>
        public PinableBool(SerializationInfo info, StreamingContext context)
        {
            // Gets the type element from the serialization data
            Value = (bool)info.GetValue(nameof(Value), typeof(bool));
            // The keys come from nameof and must match those written in GetObjectData. Renaming
            // Value or IsEditable changes the stored key, so earlier serialized data no longer
            // reads.
            IsEditable = (bool)info.GetValue(nameof(IsEditable), typeof(bool));
        }

        // Initializes a new instance of the <see cref="PinableBool"/> class.
        public PinableBool() { }

        /// <summary>
        /// Anything that is not a PinableBool, including null, fails the as-cast and yields false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return Equals(obj as PinableBool);
        }

        /// <summary>
        /// Null gives false. Both fields must match, so a pinned field and an editable field
        /// holding the same value are unequal.
        /// </summary>
        public bool Equals(PinableBool other)
        {
            return (other != null) && (Value == other.Value) && (IsEditable == other.IsEditable);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Value, IsEditable);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue(nameof(Value), Value, typeof(bool));
            info.AddValue(nameof(IsEditable), IsEditable, typeof(bool));
        }
    }
}

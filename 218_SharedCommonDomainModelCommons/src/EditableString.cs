/*
 * A string paired with an editable flag that can be copied, compared on both fields and serialized
 * through the ISerializable pattern. GetObjectData writes the two values under their property
 * names, and the serialization constructor reads them back by those names, so renaming a property
 * changes the stored keys.
 */
using System;
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons
{
    [Serializable]
    public class EditableString : ICloneable<EditableString>, IEquatable<EditableString>, ISerializable
    {
        public bool IsEditable { get; set; }
        public string Value { get; set; }

        public EditableString()
        {
        }

        public EditableString(SerializationInfo info, StreamingContext context)
        {
            IsEditable = (bool)info.GetValue(nameof(IsEditable), typeof(bool));
            Value = (string)info.GetValue(nameof(Value), typeof(string));
        }

        public EditableString(string value, bool isEditable)
        {
            Value = value;
            IsEditable = isEditable;
        }

        /// <summary>
        /// Field-by-field copy: strings are immutable, so sharing Value leaves the clone
        /// independent.
        /// </summary>
        public EditableString Clone()
        {
            var clone = new EditableString()
            {
                IsEditable = IsEditable,
                Value = Value
            };

            return clone;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EditableString);
        }

        /// <summary>
        /// A null argument is never equal; Value is compared ordinally, so "A" and "a" differ.
        /// </summary>
        public bool Equals(EditableString other)
        {
            return other != null &&
                   Value == other.Value &&
                   IsEditable == other.IsEditable;
        }

        /// <summary>
        /// Hashes exactly the fields Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Value, IsEditable);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(Value), Value, typeof(string));
            info.AddValue(nameof(IsEditable), IsEditable, typeof(bool));
        }
    }


}

using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Common.UI.Backend.DimensionSpecification
{
    /// <summary>
    /// Specification of a single selection dimension in a way that all depending model data can be provided
    /// when the selection changes.
    /// Furthermore:
    /// <list type="bullet">
    /// <item>The values that can be selected. Without values the selection is not valid.</item>
    /// <item>The value that is selectable. If no value is provided then the selection is not possible.</item>
    /// <item>The enabled state. In case a selection is not enabled it will not be shown or edit. Hence, a selection cannot
    ///       be changed. However, communication between model and view is still available.</item>
    /// </list>
    /// </summary>
    /// <typeparam name="T">A struct value</typeparam>
    public class SingleSelectWithPersistenceDimSpec<T> : EqualityComparerBase<SingleSelectWithPersistenceDimSpec<T>>
        where T : struct
    {
        /// <summary>
        /// Returns null when no value is currently selected in the model.
        /// </summary>
        public delegate T? ReaderForSelectedValues();
        public delegate void WriterForSelectedValues(T selectedItem);

        internal ReaderForSelectedValues Read { get; private set; }
        public WriterForSelectedValues Write { get; private set; }

        public IReadOnlyList<T> ValueList { get; private set; }
        public T? SelectedValue { get; private set; }
        public bool IsAvailable { get; private set; }
        public bool IsEnabled { get; private set; }

        public SingleSelectWithPersistenceDimSpec(
            bool isAvailable,
            bool isEnabled,
            IReadOnlyList<T> valueList,
            ReaderForSelectedValues reader,
            WriterForSelectedValues writer)
        {
            // Unlike the update-article variant, an empty value list is allowed here.
            Precondition.IsNotNull(valueList, nameof(valueList));
            Precondition.IsNotNull(reader, nameof(reader));
            Precondition.IsNotNull(writer, nameof(writer));

            IsAvailable = isAvailable;
            IsEnabled = isEnabled;
            ValueList = valueList;
            Read = reader;
            Write = writer;
            // SelectedValue caches the reader result once; call Update to refresh it.
            SelectedValue = reader();
        }

        /// <summary>
        /// Updates this instance with corresponding value of <paramref name="other"/>.
        /// </summary>
        /// <param name="other"></param>
        public void Update(SingleSelectWithPersistenceDimSpec<T> other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            IsAvailable = other.IsAvailable;
            IsEnabled = other.IsEnabled;
            ValueList = other.ValueList;
            Read = other.Read;
            Write = other.Write;
            // The reader copied from other is the one invoked, so the refreshed selection reflects
            // the new source.
            SelectedValue = Read();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            if (obj is not SingleSelectWithPersistenceDimSpec<T> other)
            {
                return false;
            }

            // The lists are compared by content, which is consistent with the content-based hash
            // code below.
            if (!ValueList.SequenceEqualSafe(other.ValueList))
            {
                return false;
            }

            // Nullable.Equals treats two nulls as equal and null against a value as unequal.
            if (!Nullable.Equals(SelectedValue, other.SelectedValue))
            {
                return false;
            }

            return IsAvailable == other.IsAvailable && IsEnabled == other.IsEnabled;

            /*
             * Intentionally, does not compare delegates: Read, Write 
            */
        }

        public override int GetHashCode()
        {
            // Delegates 'Read' and 'Write' are not taken into hash code.
            return HashCode.Combine(IsAvailable, IsEnabled, ValueList.GetEnumerableHashCode(), SelectedValue);
        }

        /// <summary>
        /// Comparer entry point that handles nulls before delegating to the instance Equals.
        /// </summary>
        public override bool Equals(SingleSelectWithPersistenceDimSpec<T>? x, SingleSelectWithPersistenceDimSpec<T>? y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            return x.Equals(y);
        }

        /// <summary>
        /// Drops the delegate references; Update must supply new ones before the model is read or
        /// written again.
        /// </summary>
        public void Clear()
        {
            Read = null;
            Write = null;
        }
    }
}

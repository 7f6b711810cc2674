using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Common.UI.Backend.DimensionSpecification
{
    /// <summary>
    /// Specification of a multi selection dimension (a checkbox combo box): the values that can be
    /// selected, the values selected in the model (read through the reader) and the writer that
    /// persists a new selection. The counterpart of <see cref="SingleSelectWithPersistenceDimSpec{T}"/>.
    /// </summary>
    public class MultiSelectWithPersistenceDimSpec<T> : EqualityComparerBase<MultiSelectWithPersistenceDimSpec<T>>
        where T : struct
    {
        public delegate IReadOnlyList<T> ReaderForSelectedValues();
        public delegate void WriterForSelectedValues(IReadOnlyList<T> selectedValues);

        internal ReaderForSelectedValues Read { get; private set; }
        public WriterForSelectedValues Write { get; private set; }

        public IReadOnlyList<T> ValueList { get; private set; }
        public IReadOnlyList<T> SelectedValues { get; private set; }
        public bool IsAvailable { get; private set; }

        public MultiSelectWithPersistenceDimSpec(
            bool isAvailable,
            IReadOnlyList<T> valueList,
            ReaderForSelectedValues reader,
            WriterForSelectedValues writer)
        {
            Precondition.IsNotNull(valueList, nameof(valueList));
            Precondition.IsNotNull(reader, nameof(reader));
            Precondition.IsNotNull(writer, nameof(writer));

            IsAvailable = isAvailable;
            ValueList = valueList;
            Read = reader;
            Write = writer;
            SelectedValues = reader() ?? Array.Empty<T>();
        }

        public override bool Equals(object obj)
        {
            if (obj is not MultiSelectWithPersistenceDimSpec<T> other || obj.GetType() != GetType())
            {
                return false;
            }

            // Delegates are not compared, as in the single select specification.
            return ReferenceEquals(this, other)
                   || (IsAvailable == other.IsAvailable
                       && ValueList.SequenceEqualSafe(other.ValueList)
                       && SelectedValues.SequenceEqualSafe(other.SelectedValues));
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(IsAvailable, ValueList.GetEnumerableHashCode(), SelectedValues.GetEnumerableHashCode());
        }

        public override bool Equals(MultiSelectWithPersistenceDimSpec<T> x, MultiSelectWithPersistenceDimSpec<T> y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            return x is not null && y is not null && x.Equals(y);
        }

        /// <summary>
        /// Drops the delegate references.
        /// </summary>
        public void Clear()
        {
            Read = null;
            Write = null;
        }
    }
}

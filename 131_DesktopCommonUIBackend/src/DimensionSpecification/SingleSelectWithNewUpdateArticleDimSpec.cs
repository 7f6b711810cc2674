using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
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
    public class SingleSelectWithNewUpdateArticleDimSpec<T> : EqualityComparerBase<SingleSelectWithNewUpdateArticleDimSpec<T>>
        where T : struct
    {
        /// <summary>
        /// Convenience factory that forwards to the constructor; note the parameter order differs,
        /// with the two flags coming last here and first in the constructor.
        /// </summary>
        public static SingleSelectWithNewUpdateArticleDimSpec<T> Create(
            IReadOnlyList<T> attributeValueList,
            ReaderForSelectedValues reader,
            WriterForSelectedValues writer,
            CreatorForUpdateArticleController creator,
            bool isAvailable,
            bool isEnabled)
        {
            return new SingleSelectWithNewUpdateArticleDimSpec<T>(
                isAvailable,
                isEnabled,
                attributeValueList,
                reader,
                writer,
                creator);
        }

        /// <summary>
        /// Invoked when a value is selected; it returns the initial expander state together with
        /// the update-article controller for that value.
        /// </summary>
        public delegate (bool Expanded, INewUpdateArticleController UpdateArticleController) CreatorForUpdateArticleController(T selectedItem);
        public delegate T? ReaderForSelectedValues();
        /// <summary>
        /// Receives the updated device articles alongside the selection, so persisting a choice can
        /// also carry article updates.
        /// </summary>
        public delegate void WriterForSelectedValues(T selectedItem, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);

        /// <summary>
        /// Internal so that only this assembly can read the model directly; outside callers see the
        /// cached SelectedValue.
        /// </summary>
        internal ReaderForSelectedValues Read { get; private set; }
        public WriterForSelectedValues Write { get; private set; }
        public CreatorForUpdateArticleController CreateUpdateArticleController { get; private set; }

        public IReadOnlyList<T> ValueList { get; private set; }
        public T? SelectedValue { get; private set; }
        public bool IsAvailable { get; private set; }
        public bool IsEnabled { get; private set; }

        /// <summary>
        /// The creator delegate is not checked for null, unlike reader and writer, so
        /// CreateUpdateArticleController may be null.
        /// </summary>
        public SingleSelectWithNewUpdateArticleDimSpec(
            bool isAvailable,
            bool isEnabled,
            IReadOnlyList<T> valueList,
            ReaderForSelectedValues reader,
            WriterForSelectedValues writer,
            CreatorForUpdateArticleController creator)
        {
            Precondition.IsNotNull(valueList, nameof(valueList));
            // An empty value list is rejected here, while the persistence variant accepts one.
            Precondition.IsNotEmpty(valueList, nameof(valueList));
            Precondition.IsNotNull(reader, nameof(reader));
            Precondition.IsNotNull(writer, nameof(writer));

            IsAvailable = isAvailable;
            IsEnabled = isEnabled;
            ValueList = valueList;
            Read = reader;
            Write = writer;
            CreateUpdateArticleController = creator;
            // SelectedValue is a snapshot taken when the instance is built; it does not follow
            // later model changes until Update is called.
            SelectedValue = reader();
        }

        /// <summary>
        /// Updates this instance with corresponding value of <paramref name="other"/>.
        /// </summary>
        /// <param name="other"></param>
        public void Update(SingleSelectWithNewUpdateArticleDimSpec<T> other)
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
            CreateUpdateArticleController = other.CreateUpdateArticleController;
            // Read is reassigned above before it is invoked, so the new selection comes from the
            // reader of other, not from the old one.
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

            if (obj is not SingleSelectWithNewUpdateArticleDimSpec<T> other)
            {
                return false;
            }

            // Equals on the two lists compares references, so two specs holding equal but separate
            // lists are unequal even though their hash codes match.
            return Equals(ValueList, other.ValueList) &&
                   Nullable.Equals(SelectedValue, other.SelectedValue) &&
                   IsAvailable == other.IsAvailable &&
                   IsEnabled == other.IsEnabled;
            // Intentionally, does not compare delegates: Read, Write 
        }

        /// <summary>
        /// The hash uses the list contents, which matches list equality only when the same list
        /// instance is shared.
        /// </summary>
        public override int GetHashCode()
        {
            // Delegates 'Read' and 'Write' are not taken into hash code.
            return HashCode.Combine(IsAvailable, IsEnabled, ValueList.GetEnumerableHashCode(), SelectedValue);
        }

        /// <summary>
        /// Null-tolerant comparer entry point: two nulls are equal, a single null is unequal,
        /// otherwise the instance Equals is used.
        /// </summary>
        public override bool Equals(SingleSelectWithNewUpdateArticleDimSpec<T>? x, SingleSelectWithNewUpdateArticleDimSpec<T>? y)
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
        /// After Clear, Update or a reader-dependent call would fail until new delegates are
        /// supplied through Update.
        /// </summary>
        public void Clear()
        {
            Read = null;
            Write = null;
            CreateUpdateArticleController = null;
        }
    }
}

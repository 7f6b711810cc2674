using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Shared.Common.DomainModel.Commons.ProductFilter
{
    /// <summary>
    /// The serialization constructor and GetObjectData must use the same two keys, "CriteriaId" and
    /// "SelectedValues"; renaming one side breaks round-tripping.
    /// </summary>
    [Serializable]
    public class SelectionFilterCriteria : FilterCriteria, ISerializable
    {
        /// <summary>
        /// The selected values. If the list is null, no comparsion will be done at all. The list can also be empty. In this
        /// case the filter will give no results at all. This is to make it possible to make filter changes to an unfiltered
        /// list of data and then apply it at the end without changing the data anymore
        /// </summary>
        public List<string> SelectedValues { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFilterCriteria" /> class.
        /// </summary>
        /// <param name="criteriaId">  The criteria identifier. </param>
        /// <param name="selectedValues"> The selected values. </param>
        /// <exception cref="ArgumentNullException"> Thrown if selectedValues are null. </exception>
        public SelectionFilterCriteria(string criteriaId, List<string> selectedValues)
            : base(criteriaId)
        {
            // A null list is refused here, although the property comment describes null as "no
            // comparison". GetHashCode, Equals and the active-filter count all enumerate the list
            // without null checks, so they rely on this rule.
            this.SelectedValues = selectedValues ?? throw new ArgumentNullException("selectedValues", $"Selection Filter with null list for the selectedValues does not make any sense.");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFilterCriteria" /> class.
        /// </summary>
        /// <param name="info">Holds the serialized object data about the exception being thrown. </param>
        /// <param name="context">Contains contextual information about the source or destination. </param>
        protected SelectionFilterCriteria(SerializationInfo info, StreamingContext context) : base(info.GetValue("CriteriaId", typeof(string)) as string)
        {
            // The deserialized list is not checked for null, so only the public constructor
            // enforces the non-null rule.
            SelectedValues = info.GetValue("SelectedValues", typeof(List<string>)) as List<string>;
        }

        /// <summary>
        /// Creates a clone of the current object instance.
        /// </summary>
        /// <returns> a clone of the current object instance. </returns>
        public new object Clone()
        {
            // The clone gets its own copy of the list, so adding to or removing from
            // SelectedValues on one object does not change the other.
            return new SelectionFilterCriteria(CriteriaId, new List<string>(SelectedValues));
        }

        /// <copydoc cref="M:System.Object.GetHashCode" />
        public override int GetHashCode()
        {
            int hashCode = 0;

            hashCode = base.GetHashCode();

            // Element hashes are added, so the result is independent of order. For example,
            // ["a","b"] and ["b","a"] hash the same, which matches Equals ignoring order. The sum
            // may overflow, which wraps silently in an unchecked context.
            foreach (var selectedValue in SelectedValues)
            {
                hashCode += selectedValue.GetHashCode();
            }

            return hashCode;
        }

        /// <copydoc cref="ISerializable.GetObjectData" />
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("CriteriaId", CriteriaId, CriteriaId.GetType());
            info.AddValue("SelectedValues", SelectedValues, SelectedValues.GetType());
        }

        /// <copydoc cref="M:System.Object.Equals" />
        public override bool Equals(object obj)
        {
            SelectionFilterCriteria selectionFilterCriteria = obj as SelectionFilterCriteria;

            if (selectionFilterCriteria == null)
            {
                return false;
            }

            if (!base.Equals(selectionFilterCriteria))
            {
                return false;
            }

            // The count check and the Contains loop together compare as sets only when neither
            // list holds duplicates. ["a","a","b"] equals ["a","b","b"] here, yet the two hash
            // codes differ.
            if (this.SelectedValues.Count != selectionFilterCriteria.SelectedValues.Count)
            {
                return false;
            }

            foreach (string item in this.SelectedValues)
            {
                // Contains compares with ordinal string equality, so values that differ only in
                // case count as different selections.
                if (!selectionFilterCriteria.SelectedValues.Contains(item))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

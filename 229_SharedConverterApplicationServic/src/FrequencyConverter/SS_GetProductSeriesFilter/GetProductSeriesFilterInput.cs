/*
 * Carries the allowed series IDs into the series-filter service and gives that list value
 * semantics: Clone copies the list, and Equals and GetHashCode depend only on its contents.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter
{
    /// <summary>
    ///     This class holds all input data required by the SS_GetProductSeriesFilter service.
    /// </summary>
    public class GetProductSeriesFilterInput : EqualityComparerBase<GetProductSeriesFilterInput>, ICloneable<GetProductSeriesFilterInput>
    {
        #region Properties

        /// <summary>
        ///     Gets the IDs of the allowed series
        /// </summary>
        public IReadOnlyList<int> AllowedSeriesIDs { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// The list is stored as given. The service job treats a null or empty list as having no
        /// filter and returns an empty series list.
        /// </summary>
        public GetProductSeriesFilterInput(IReadOnlyList<int> allowedSeriesIDs)
        {
            AllowedSeriesIDs = allowedSeriesIDs;
        }

        #endregion

        #region ICloneable interface

        public GetProductSeriesFilterInput Clone()
        {
            var result = new GetProductSeriesFilterInput(AllowedSeriesIDs.CloneList());

            return result;
        }

        #endregion

        #region Equals and HashCode

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (!(obj is GetProductSeriesFilterInput other))
            {
                return false;
            }

            // Two inputs built from separate lists holding the same IDs compare through
            // SequenceEqualSafe rather than by reference.
            return AllowedSeriesIDs.SequenceEqualSafe(other.AllowedSeriesIDs);
        }

        public override int GetHashCode()
        {
            // Uses GetEnumerableHashCode to match the content comparison in Equals; Combine over
            // this single value only mixes that one hash.
            return HashCode.Combine(
                AllowedSeriesIDs.GetEnumerableHashCode());
        }

        #endregion
    }
}

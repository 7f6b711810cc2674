using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter
{
    /// <summary>
    /// GetProductSeriesFilterInput
    /// </summary>
    public class GetProductSeriesFilterInput : EqualityComparerBase<GetProductSeriesFilterInput>, ICloneable<GetProductSeriesFilterInput>
    {
        #region Public properties
        // ==============================================================================================================================================

        /// <summary>
        /// IDs of available series of the current preferred type filter
        /// </summary>
        public IReadOnlyList<int> AllowedSeriesIDs { get; }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Creates a new instance of <see cref="GetProductSeriesFilterInput" />
        /// </summary>
        /// <param name="allowedSeriesIDs">The IDs of available series of the current preferred type filter.</param>
        public GetProductSeriesFilterInput(IReadOnlyList<int> allowedSeriesIDs)
        {
            // Stored without copying, so later changes to the caller's list show through this
            // input and its hash code.
            AllowedSeriesIDs = allowedSeriesIDs;
        }
        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public GetProductSeriesFilterInput Clone()
        {
            // CloneList copies the list so the clone does not share it with the original; the IDs
            // are values.
            return new GetProductSeriesFilterInput(AllowedSeriesIDs.CloneList());
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            if (!(obj is GetProductSeriesFilterInput other))
            {
                return false;
            }

            // Order matters: the same IDs in another order give a different input and a separate
            // request.
            return other != null && AllowedSeriesIDs.SequenceEqualSafe(other.AllowedSeriesIDs);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the list content, not the list reference, to stay in line with the sequence
            // comparison in Equals.
            return HashCode.Combine(AllowedSeriesIDs.GetEnumerableHashCode());
        }
        #endregion Public methods
    }
}

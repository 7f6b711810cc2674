using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter
{
    /// <summary>
    /// GetProductSeriesFilterResult
    /// </summary>
    public class GetProductSeriesFilterResult : EqualityComparerBase<GetProductSeriesFilterResult>, ICloneable<GetProductSeriesFilterResult>
    {
        #region Public properties
        // ==============================================================================================================================================

        /// <summary>
        /// The filtering result - the ist of product series for motor modules.
        /// Tuple item 1= series Name
        /// item 2 = IsSeriesPreferred, alwaws false!!!!
        /// </summary>
        public List<Tuple<string, bool>> SeriesIds4MotorModule { get; }

        #endregion Public properties



        #region Public methods
        // ==============================================================================================================================================
        /// <summary>
        /// default cotr
        /// </summary>
        /// <param name="seriesIds"></param>
        public GetProductSeriesFilterResult(List<Tuple<string, bool>> seriesIds)
        {
            // A null list is accepted and kept; Clone and Equals carry it through as null.
            SeriesIds4MotorModule = seriesIds;
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public GetProductSeriesFilterResult Clone()
        {
            List<Tuple<string, bool>> listClone = null;

            if (SeriesIds4MotorModule != null)
            {
                listClone = new List<Tuple<string, bool>>();

                foreach (var item in SeriesIds4MotorModule)
                {
                    // Tuples are immutable, so each item could be shared; a new tuple is still
                    // made for each one.
                    listClone.Add(new Tuple<string, bool>(item.Item1, item.Item2));
                }
            }
            return new GetProductSeriesFilterResult(listClone);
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

            if (!(obj is GetProductSeriesFilterResult other))
            {
                return false;
            }

            // Compared in order, which the service job keeps stable by sorting the series by name.
            return other != null && SeriesIds4MotorModule.SequenceEqualSafe(other.SeriesIds4MotorModule);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            return HashCode.Combine(SeriesIds4MotorModule.GetEnumerableHashCode());
        }
        #endregion Public methods
    }
}

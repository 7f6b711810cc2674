/*
 * Holds the series filter service output, a list of series names each paired with a show flag,
 * together with a copy operation and content-based equality. The service job adds one pair for
 * each database series whose IDs overlap the allowed IDs, always with the flag set to false. It
 * returns an empty list when the allowed-ID list is null or empty.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter
{
    /// <summary>
    ///     This class holds the result data that is returned by the SS_GetProductSeriesFilter service.
    /// </summary>
    public class GetProductSeriesFilterResult : EqualityComparerBase<GetProductSeriesFilterResult>, ICloneable<GetProductSeriesFilterResult>
    {
        #region Properties

        /// <summary>
        ///     Gets a list of tuples containing a SeriesId name and a boolean if the series should be shown initially.
        /// </summary>
        public List<Tuple<string, bool>> SeriesIds4FreqConv { get; }

        #endregion

        #region Constructor

        public GetProductSeriesFilterResult(List<Tuple<string, bool>> seriesIds)
        {
            SeriesIds4FreqConv = seriesIds;
        }

        #endregion

        #region ICloneable interface

        public GetProductSeriesFilterResult Clone()
        {
            List<Tuple<string, bool>> newList = null;

            // A null list stays null in the clone rather than becoming empty, so the clone keeps
            // the same shape as the original.
            if (SeriesIds4FreqConv != null)
            {
                newList = new List<Tuple<string, bool>>();

                foreach (var entry in SeriesIds4FreqConv)
                {
                    // A Tuple cannot be changed after it is built and holds a string and a bool,
                    // so rebuilding it from the same items gives a separate tuple that still
                    // compares equal.
                    newList.Add(new Tuple<string, bool>(entry.Item1, entry.Item2));
                }
            }

            var result = new GetProductSeriesFilterResult(newList);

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

            if (!(obj is GetProductSeriesFilterResult other))
            {
                return false;
            }

            // Tuple<string, bool> compares its items by value, so lists holding the same names and
            // flags are equal even when their tuple instances differ.
            return SeriesIds4FreqConv.SequenceEqualSafe(other.SeriesIds4FreqConv);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                SeriesIds4FreqConv.GetEnumerableHashCode());
        }

        #endregion
    }
}

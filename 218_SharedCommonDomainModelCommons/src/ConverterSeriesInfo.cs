/*
 * Names a converter series by numeric id and text name, with value equality over both fields and a
 * Clone that copies them into a new instance.
 */
using System;
using System.Diagnostics;

namespace Shared.Common.DomainModel.Commons
{
    [DebuggerDisplay("{ConverterSeriesInfo}")]
    public class ConverterSeriesInfo : EqualityComparerBase<ConverterSeriesInfo>, ICloneable<ConverterSeriesInfo>
    {
        public int SeriesId { get; }
        public string SeriesName { get; }

        public ConverterSeriesInfo(int seriesId, string seriesName)
        {
            SeriesId = seriesId;
            SeriesName = seriesName;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (!(obj is ConverterSeriesInfo other))
                return false;

            if (SeriesId != other.SeriesId)
                return false;

            // The static string.Equals accepts null names on either side and is case-sensitive.
            if (!string.Equals(SeriesName, other.SeriesName))
                return false;

            return true;
        }

        /// <summary>
        /// The hash is the id plus the name's hash, and a null name adds nothing, so the id alone
        /// decides it then.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = SeriesId.GetHashCode();


            if (SeriesName != null)
                hashCode += SeriesName.GetHashCode();

            return hashCode;
        }

        public ConverterSeriesInfo Clone()
        {
            return new ConverterSeriesInfo(SeriesId, SeriesName);
        }
    }
}

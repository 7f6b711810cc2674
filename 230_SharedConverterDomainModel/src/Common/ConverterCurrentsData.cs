/*
 * Holds the converter's continuous, maximum and maximum regenerative currents as nullable values,
 * plus two flags telling whether the continuous and max current could be calculated. Instances are
 * immutable; Clone copies the five values into a new object and Equals compares all five.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Container for all converter currents.
    /// Currents are obviously nullable hence the hassle with double?
    /// </summary>
    public class ConverterCurrentsData : EqualityComparerBase<ConverterCurrentsData>, ICloneable<ConverterCurrentsData>
    {
        public double? ContinuousCurrent { get; }
        public double? MaxCurrent { get; }
        public double? MaxRegenerativeCurrent { get; }

        /// <summary>
        /// Needed in SINAMICSM for displaying a warning if the continuous current cannot be calculated.
        /// </summary>
        public bool ContinuousCurrentCalculable { get; }

        /// <summary>
        /// Needed in SINAMICSM for displaying a warning if the max. current cannot be calculated.
        /// </summary>
        public bool MaxCurrentCalculable { get; }

        /// <summary>
        /// This overload sets both calculable flags to true, so only the currents are passed in.
        /// </summary>
        public ConverterCurrentsData(double? continuousCurrent, double? maxCurrent, double? maxRegenerativeCurrent) : this(continuousCurrent, maxCurrent, maxRegenerativeCurrent, true, true)
        {
        }

        public ConverterCurrentsData(double? continuousCurrent, double? maxCurrent, double? maxRegenerativeCurrent, bool continuousCurrentCalculable, bool maxCurrentCalculable)
        {
            ContinuousCurrent = continuousCurrent;
            MaxCurrent = maxCurrent;
            MaxRegenerativeCurrent = maxRegenerativeCurrent;
            ContinuousCurrentCalculable = continuousCurrentCalculable;
            MaxCurrentCalculable = maxCurrentCalculable;
        }

        /// <summary>
        /// Here all currents stay null and both flags keep the bool default false, so new
        /// ConverterCurrentsData() does not equal new ConverterCurrentsData(null, null, null),
        /// whose flags are true.
        /// </summary>
        public ConverterCurrentsData()
        {
        }

        public ConverterCurrentsData Clone()
        {
            return new ConverterCurrentsData(ContinuousCurrent, MaxCurrent, MaxRegenerativeCurrent, ContinuousCurrentCalculable, MaxCurrentCalculable);
        }

        public override bool Equals(object obj)
        {
            // The pattern rejects null and other types; there is no reference shortcut, so
            // comparing an object with itself still runs every check.
            if (!(obj is ConverterCurrentsData other))
            {
                return false;
            }

            // Currents go through Double.IsEqual, which here receives nullable values, rather than
            // ==; the two flags are then compared exactly.
            if (!Double.IsEqual(ContinuousCurrent, other.ContinuousCurrent)) { return false; }
            if (!Double.IsEqual(MaxCurrent, other.MaxCurrent)) { return false; }
            if (!Double.IsEqual(MaxRegenerativeCurrent, other.MaxRegenerativeCurrent)) { return false; }
            if ((ContinuousCurrentCalculable != other.ContinuousCurrentCalculable)) { return false; }
            if ((MaxCurrentCalculable != other.MaxCurrentCalculable)) { return false; }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ContinuousCurrent, MaxCurrent, MaxRegenerativeCurrent, ContinuousCurrentCalculable, MaxCurrentCalculable);
        }
    }
}

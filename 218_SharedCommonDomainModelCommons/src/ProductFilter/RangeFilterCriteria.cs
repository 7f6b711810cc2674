using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling.Ids;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.ProductFilter
{
    /// <summary>
    /// An open-ended numeric range. A null bound means that side is unlimited. Each bound carries
    /// the unit the user entered it in.
    /// </summary>
    public class RangeFilterCriteria : FilterCriteria
    {
        /// <summary>
        /// The minimum value of the range, can be null if only an upper bound limit needs to be used
        /// </summary>
        public SZDouble? MinValue { get; }

        /// <summary>
        /// The maximum value of the range, can be null if only a lower bound limit needs to be used
        /// </summary>
        public SZDouble? MaxValue { get; }

        /// <summary>
        /// The internal unit Id value for the min value
        /// </summary>
        public UnitId MinValueUserUnitId { get; }

        /// <summary>
        /// The internal unit Id value for the max value
        /// </summary>
        public UnitId MaxValueUserUnitId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeFilterCriteria" /> class.
        /// </summary>
        /// <param name="criteriaId">  The criteria identifier. </param>
        /// <param name="minValue">  The minimum value. </param>
        /// <param name="minValueUserUnitId">  The internal unit Id value for the min value </param>
        /// <param name="maxValue"> The maximum value. </param>
        /// <param name="maxValueUserUnitId">  The internal unit Id value for the max value </param>
        public RangeFilterCriteria(string criteriaId, SZDouble? minValue, UnitId minValueUserUnitId, SZDouble? maxValue, UnitId maxValueUserUnitId)
            : base(criteriaId)
        {

            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.MinValueUserUnitId = minValueUserUnitId;
            this.MaxValueUserUnitId = maxValueUserUnitId;
        }

        /// <summary>
        /// Creates a clone of the current object instance.
        /// </summary>
        /// <returns> a clone of the current object instance. </returns>
        public new object Clone()
        {
            // SZDouble? and UnitId are passed by value, so the clone is independent of the source.
            return new RangeFilterCriteria(CriteriaId, MinValue, MinValueUserUnitId, MaxValue, MaxValueUserUnitId);
        }

        /// <copydoc cref="M:System.Object.GetHashCode" />
        public override int GetHashCode()
        {
            int hashCode = 0;

            hashCode = base.GetHashCode();

            if (MinValue.HasValue)
            {
                // An absent bound adds nothing to the hash, so a range with no min and no max
                // hashes from the id and the units only.
                hashCode ^= MinValue.GetHashCode();
            }

            if (MaxValue.HasValue)
            {
                hashCode ^= MaxValue.GetHashCode();
            }

            // Both unit ids are mixed in because Equals also compares them. The same number in
            // different user units is a different criterion.
            hashCode ^= (int)this.MinValueUserUnitId;
            hashCode ^= (int)this.MaxValueUserUnitId;

            return hashCode;
        }

        /// <copydoc cref="M:System.Object.Equals" />
        public override bool Equals(object obj)
        {
            RangeFilterCriteria rangeFilterCriteria = obj as RangeFilterCriteria;

            if (rangeFilterCriteria == null)
            {
                return false;
            }

            if (!base.Equals(rangeFilterCriteria))
            {
                return false;
            }

            // Bounds are compared with the tolerance-based Double.IsEqual. The hash uses the exact
            // value, so two bounds within tolerance of each other can be equal but hash
            // differently.
            if (!Double.IsEqual(this.MinValue, rangeFilterCriteria.MinValue))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxValue, rangeFilterCriteria.MaxValue))
            {
                return false;
            }

            if (this.MinValueUserUnitId != rangeFilterCriteria.MinValueUserUnitId)
            {
                return false;
            }

            if (this.MaxValueUserUnitId != rangeFilterCriteria.MaxValueUserUnitId)
            {
                return false;
            }

            return true;
        }
    }
}

namespace Shared.DCLink.ApplicationServices.SS_GetPowerGroupData
{
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.DCLink.DomainModel;
    using System;
    using System.Collections.Generic;
    using Siemens.Sizer.Significance;

    /// <summary>
    /// Wrapper for ouput data.
    /// </summary>
    public class GetPowerGroupDataResult : EqualityComparerBase<GetPowerGroupDataResult>, ICloneable<GetPowerGroupDataResult>
    {
        /// <summary>
        /// Gets the common cycle time.
        /// </summary>
        public double CommonCycleTime { get; }

        /// <summary>
        /// Gets the control value for paraxial calculation.
        /// </summary>
        public bool IsParaxialCalculable { get; }

        /// <summary>
        /// Gets the axis data.
        /// </summary>
        public IEnumerable<PowerGroupAxisInfo> AxisData { get; }

        /// <summary>
        /// Gets the calculated power values.
        /// </summary>
        public CalculatedPowerValues PowerValues { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetPowerGroupDataResult" /> class.
        /// </summary>
        /// <param name="commonCycleTime">The common cycle time.</param>
        /// <param name="isParaxialCalculable">Control value for paraxial calculation.</param>
        /// <param name="axisData">The axis data.</param>
        /// <param name="powerValues">The power data info.</param>
        public GetPowerGroupDataResult(
            double commonCycleTime,
            bool isParaxialCalculable,
            IEnumerable<PowerGroupAxisInfo> axisData,
            CalculatedPowerValues powerValues)
        {
            // PowerValues stays null on the early-exit paths and on the calculation path always
            // holds a value.
            CommonCycleTime = commonCycleTime;
            IsParaxialCalculable = isParaxialCalculable;
            PowerValues = powerValues;
            AxisData = axisData;
        }

        /// <inheritdoc cref="ICloneable{T}"/>
        public GetPowerGroupDataResult Clone()
        {
            // Axis data and power values are deep-cloned through the safe helpers, so a null
            // PowerValues, as in the early-exit results, clones to null.
            return new GetPowerGroupDataResult(
                CommonCycleTime,
                IsParaxialCalculable,
                AxisData.CloneEnumerable(),
                PowerValues.CloneSafe());
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The cycle time is compared with a tolerance, but GetHashCode hashes the raw double,
            // so two results equal within tolerance can still hash differently.
            return obj is GetPowerGroupDataResult target &&
                   Compare.Double.IsEqual(CommonCycleTime, target.CommonCycleTime) &&
                   IsParaxialCalculable == target.IsParaxialCalculable &&
                   AxisData.SequenceEqualSafe(target.AxisData) &&
                   PowerValues.ObjectsEqual(target.PowerValues);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(
                CommonCycleTime,
                IsParaxialCalculable,
                AxisData.GetEnumerableHashCode(),
                PowerValues);
        }
    }
}

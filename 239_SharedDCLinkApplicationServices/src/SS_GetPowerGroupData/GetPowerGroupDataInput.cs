namespace Shared.DCLink.ApplicationServices.SS_GetPowerGroupData
{
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.DCLink.DomainModel;
    using Shared.DCLink.DomainServices.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Wrapper for input data.
    /// </summary>
    public class GetPowerGroupDataInput : EqualityComparerBase<GetPowerGroupDataInput>, ICloneable<GetPowerGroupDataInput>
    {
        /// <summary>
        /// Gets the converter data info for dc link.
        /// </summary>
        public Dictionary<string, IConverterDataForDclink> ConverterDataForDcLink { get; }

        /// <summary>
        /// Gets the axis info as input.
        /// </summary>
        public IEnumerable<PowerGroupAxisInfoInput> AxisInfo { get; }

        /// <summary>
        /// Gets the calculation method for calculating the total power.
        /// </summary>
        public PowerCalculationMethod CalculationMethod { get; }

        /// <summary>
        /// Gets the selection of the axes, that play a role in continuous power calculation.
        /// </summary>
        public IEnumerable<string> ContinuousPowerSelection { get; }

        /// <summary>
        /// Gets the selection of the axes, that play a role in maximum power calculation.
        /// </summary>
        public IEnumerable<string> MaxPowerSelection { get; }

        /// <summary>
        /// Gets the power factors.
        /// </summary>
        public PowerFactors PowerFactors { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetPowerGroupDataInput"/> class.
        /// </summary>
        /// <param name="converterDataForDcLink">The info about the axes.</param>
        /// <param name="axisInfo">The axis info.</param>
        /// <param name="calculationMethod">The method for calculating the total power.</param>
        /// <param name="continuousPowerSelection">The selection of the axes for the continuous power curve.</param>
        /// <param name="maxPowerSelection">The selection of the axes, that play a role in maximum power calculation.</param>
        /// <param name="powerFactors">The power factors.</param>
        public GetPowerGroupDataInput(
            Dictionary<string, IConverterDataForDclink> converterDataForDcLink,
            IEnumerable<PowerGroupAxisInfoInput> axisInfo,
            PowerCalculationMethod calculationMethod,
            IEnumerable<string> continuousPowerSelection,
            IEnumerable<string> maxPowerSelection,
            PowerFactors powerFactors)
        {
            // No argument is checked here; null collections are accepted and handled later by the
            // service and by the null-tolerant comparison helpers.
            ConverterDataForDcLink = converterDataForDcLink;
            AxisInfo = axisInfo;
            CalculationMethod = calculationMethod;
            ContinuousPowerSelection = continuousPowerSelection;
            MaxPowerSelection = maxPowerSelection;
            PowerFactors = powerFactors;
        }

        /// <inheritdoc cref="ICloneable{T}"/>
        public GetPowerGroupDataInput Clone()
        {
            // The converter map is rebuilt with the same key and value references, so converter
            // data objects are shared with the source, while the two selection lists are copied
            // and stay null when null.
            return new GetPowerGroupDataInput(
                ConverterDataForDcLink.CloneDictionary<string, IConverterDataForDclink>(k => k, v => v) as Dictionary<string, IConverterDataForDclink>,
                AxisInfo.CloneEnumerable(),
                CalculationMethod,
                ContinuousPowerSelection != null ? new List<string>(ContinuousPowerSelection) : null,
                MaxPowerSelection != null ? new List<string>(MaxPowerSelection) : null,
                PowerFactors?.Clone());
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

            // Only the exact input type counts; a pattern test also rejects null, so the earlier
            // null check just returns sooner.
            if (obj is not GetPowerGroupDataInput other)
            {
                return false;
            }

            // The converter map is compared as a sequence of entries, so two maps with the same
            // pairs in a different enumeration order may compare unequal.
            return ConverterDataForDcLink.SequenceEqualSafe(other.ConverterDataForDcLink) &&
                   AxisInfo.SequenceEqualSafe(other.AxisInfo) &&
                   CalculationMethod == other.CalculationMethod &&
                   ContinuousPowerSelection.SequenceEqualSafe(other.ContinuousPowerSelection) &&
                   MaxPowerSelection.SequenceEqualSafe(other.MaxPowerSelection) &&
                   PowerFactors.ObjectsEqual(other.PowerFactors);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Collections enter the hash through their element hashes, so equal content gives
            // equal hashes, in line with the sequence comparison in Equals.
            return HashCode.Combine(
                ConverterDataForDcLink?.GetEnumerableHashCode(),
                AxisInfo.GetEnumerableHashCode(),
                CalculationMethod,
                ContinuousPowerSelection.GetEnumerableHashCode(),
                MaxPowerSelection.GetEnumerableHashCode(),
                PowerFactors);
        }
    }
}

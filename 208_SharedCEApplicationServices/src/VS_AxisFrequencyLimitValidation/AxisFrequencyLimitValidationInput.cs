namespace Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation
{
    using System;
    using System.Collections.Generic;

    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.CE.DomainServices;
    using Shared.CE.DomainServices.Interfaces;

    /// <summary>
    /// Shared with converter as input
    /// </summary>
    public class AxisFrequencyLimitValidationInput : EqualityComparerBase<AxisFrequencyLimitValidationInput>, ICloneable<AxisFrequencyLimitValidationInput>
    {
        /// <summary>
        /// Gets the axis containers
        /// </summary>
        public IEnumerable<ExtendedAxisPropertyContainer> AxisContainers { get; }

        /// <summary>
        /// Gets the motor data
        /// </summary>
        public IDictionary<string, IMotorDataForControlUnit> MotorData { get; }

        /// <summary>
        /// Gets the converter data
        /// </summary>
        public IDictionary<string, double?> ConverterData { get; }

        /// <summary>
        /// Gets the cnc software
        /// </summary>
        public string CncSoftware { get; }

        /// <summary>
        /// Gets the cpu ordernumber
        /// </summary>
        public string CpuOrdernumber { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisFrequencyLimitValidationInput"/> class
        /// </summary>
        /// <param name="axisContainers"><see cref="ExtendedAxisPropertyContainer"/> containers</param>
        /// <param name="motorData">Motor data</param>
        /// <param name="converterData">Converter data</param>
        /// <param name="cncSoftware">The cnc software</param>
        /// <param name="cpuOrdernumber">The cpu ordernumber</param>
        public AxisFrequencyLimitValidationInput(IEnumerable<ExtendedAxisPropertyContainer> axisContainers, IDictionary<string, IMotorDataForControlUnit> motorData, IDictionary<string, double?> converterData, string cncSoftware, string cpuOrdernumber)
        {
            // The collections are stored by reference without copying, so a caller that changes
            // them afterwards also changes this input. Use Clone to get an independent copy.
            AxisContainers = axisContainers;
            MotorData = motorData;
            ConverterData = converterData;
            CncSoftware = cncSoftware;
            CpuOrdernumber = cpuOrdernumber;
        }

        #region ICloneable<RequestParameters> Members

        /// <summary>
        /// <see cref="AxisFrequencyLimitValidationInput.Clone"/>
        /// Clone all axis request parameters
        /// </summary>
        /// <returns>A clone of <see cref="AxisFrequencyLimitValidationInput"/> object</returns>
        public AxisFrequencyLimitValidationInput Clone() => new AxisFrequencyLimitValidationInput
                (
                    AxisContainers.CloneEnumerable(),
                    MotorData.CloneDictionary(key => key, value => value?.Clone()),
                    ConverterData.CloneDictionary(key => key, value => value),
                    CncSoftware,
                    CpuOrdernumber

                );

        #endregion

        #region EqualityComparerBase<RequestParameters> Members

        /// <summary>
        /// <see cref="AxisFrequencyLimitValidationInput.Equals(object)"/>
        /// <see cref="IEquatable.Equals(object)"/>
        /// </summary>
        /// <param name="obj">The object to compare</param>
        /// <returns>A value indicating whether the provided object is equal to the underlying object</returns>
        public override bool Equals(object obj) => obj is AxisFrequencyLimitValidationInput other
                && AxisContainers.SequenceEqualSafe(other.AxisContainers)
                && MotorData.SequenceEqualSafe(other.MotorData)
                && ConverterData.SequenceEqualSafe(other.ConverterData)
                && CncSoftware == other.CncSoftware
                && CpuOrdernumber == other.CpuOrdernumber;

        /// <summary>
        /// <see cref="AxisFrequencyLimitValidationInput.GetHashCode"/>
        /// Returns a hash code for this instance
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures</returns>
        public override int GetHashCode() => HashCode.Combine(
                                            AxisContainers.GetEnumerableHashCode(),
                                            MotorData.GetEnumerableHashCode(),
                                            ConverterData.GetEnumerableHashCode(),
                                            CncSoftware,
                                            CpuOrdernumber);
        #endregion
    }
}

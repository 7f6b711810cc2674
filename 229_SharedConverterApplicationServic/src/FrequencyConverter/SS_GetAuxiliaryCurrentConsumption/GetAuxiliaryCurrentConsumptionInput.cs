/*
 * Immutable input for an auxiliary current consumption request: one primary current consumer, two
 * current data providers (motor and sensor modules), and optional extra rated and peak currents.
 * Clone deep-copies only the consumer. Equality and hashing consider the consumer and the two
 * extra currents and ignore both providers.
 */
using System;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption
{
    public class GetAuxiliaryCurrentConsumptionInput : EqualityComparerBase<GetAuxiliaryCurrentConsumptionInput>, ICloneable<GetAuxiliaryCurrentConsumptionInput>
    {
        public GetAuxiliaryCurrentConsumptionInput(AuxPrimaryCurrentConsumer auxPrimaryCurrentConsumer,
            IAuxiliaryCurrentDataProvider auxCurrentProviderMotor, IAuxiliaryCurrentDataProvider auxCurrentProviderSensorModules, SZDouble? extraRatedCurrent,
            SZDouble? extraPeakCurrent)
        {
            AuxPrimaryCurrentConsumer = auxPrimaryCurrentConsumer;
            AuxCurrentProviderMotor = auxCurrentProviderMotor;
            AuxCurrentProviderSensorModules = auxCurrentProviderSensorModules;
            ExtraRatedCurrent = extraRatedCurrent;
            ExtraPeakCurrent = extraPeakCurrent;
        }

        public AuxPrimaryCurrentConsumer AuxPrimaryCurrentConsumer { get; }

        public IAuxiliaryCurrentDataProvider AuxCurrentProviderMotor { get; }

        public IAuxiliaryCurrentDataProvider AuxCurrentProviderSensorModules { get; }

        public SZDouble? ExtraRatedCurrent { get; }

        public SZDouble? ExtraPeakCurrent { get; }

        public GetAuxiliaryCurrentConsumptionInput Clone()
        {
            // Only the consumer is cloned; a copy shares both provider objects with the original,
            // and the nullable extra currents are passed through unchanged.
            return new GetAuxiliaryCurrentConsumptionInput(AuxPrimaryCurrentConsumer?.Clone(), AuxCurrentProviderMotor, AuxCurrentProviderSensorModules, ExtraRatedCurrent, ExtraPeakCurrent);
        }

        /// <summary>
        /// The two providers are not compared, so inputs that differ only in their providers are
        /// equal. GetHashCode leaves them out as well.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetAuxiliaryCurrentConsumptionInput input))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(AuxPrimaryCurrentConsumer, input.AuxPrimaryCurrentConsumer))
            {
                return false;
            }

            // Nullable currents are compared with Double.IsEqual from the significance library
            // rather than with ==.
            if (!Double.IsEqual(ExtraRatedCurrent, input.ExtraRatedCurrent))
            {
                return false;
            }

            if (!Double.IsEqual(ExtraPeakCurrent, input.ExtraPeakCurrent))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AuxPrimaryCurrentConsumer, ExtraRatedCurrent, ExtraPeakCurrent);
        }
    }
}

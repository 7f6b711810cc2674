/*
 * Bundles the inputs that frequency-converter derating factors depend on: ambient conditions,
 * voltage, and optional pulse and required output frequencies. The object is immutable; Clone
 * rebuilds the ambient conditions from their three values, and Equals checks each member in turn,
 * using Double.IsEqual for the numbers.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance.Compare;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.Interfaces.DomainClasses
{
    public class RelevantData4FreqConvDeratingFactors : EqualityComparerBase<RelevantData4FreqConvDeratingFactors>, ICloneable<RelevantData4FreqConvDeratingFactors>
    {
        public AmbientConditions AmbientConditions { get; }
        public double Voltage { get; }
        public double? PulseFrequency { get; }
        public double? RequiredOutputFrequency { get; }
        
        public RelevantData4FreqConvDeratingFactors(AmbientConditions ambientConditions, double voltage, double? pulseFrequency, double? requiredOutputFrequency)
        {
            AmbientConditions = ambientConditions;
            Voltage = voltage;
            PulseFrequency = pulseFrequency;
            RequiredOutputFrequency = requiredOutputFrequency;
        }
        
        public RelevantData4FreqConvDeratingFactors Clone()
        {
            // AmbientConditions must be non-null here, since its altitude and two temperatures are
            // read to build the new instance.
            return new RelevantData4FreqConvDeratingFactors(new AmbientConditions(AmbientConditions.InstallationAltitude, AmbientConditions.AmbientTemperature, AmbientConditions.CoolantTemperature),
                Voltage, PulseFrequency, RequiredOutputFrequency);
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is RelevantData4FreqConvDeratingFactors other))
            {
                return false;
            }

            // The default comparer treats two nulls as equal, one null as unequal, and otherwise
            // defers to the Equals of AmbientConditions.
            if (!EqualityComparer<AmbientConditions>.Default.Equals(AmbientConditions, other.AmbientConditions))
            {
                return false;
            }

            if (!Double.IsEqual(Voltage, other.Voltage))
            {
                return false;
            }

            // Nullable frequencies go to the same Double.IsEqual helper as the voltage.
            if (!Double.IsEqual(PulseFrequency, other.PulseFrequency))
            {
                return false;
            }

            if (!Double.IsEqual(RequiredOutputFrequency, other.RequiredOutputFrequency))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Adds a fixed constant to the member hashes, with each null member contributing 0;
            // being a sum, it ignores which member holds which value.
            return
                1276303 +
                (AmbientConditions?.GetHashCode() ?? 0) +
                Voltage.GetHashCode() +
                (PulseFrequency?.GetHashCode() ?? 0) +
                (RequiredOutputFrequency?.GetHashCode() ?? 0);
        }        
    }
}

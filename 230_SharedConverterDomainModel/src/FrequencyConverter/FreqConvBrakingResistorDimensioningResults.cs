/*
 * Collects the numeric results of a braking-resistor dimensioning run as seven optional doubles
 * plus a flag for a custom resistor. Serialization goes through ISerializable: GetObjectData
 * writes a double only when it has a value and always writes the flag. The deserializing
 * constructor reads only the entries actually present, so a value that was null before
 * serialization comes back null. Equals, GetHashCode and Clone all cover the same eight members.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <summary>
    /// Contains a collection of determined results used on dimensioning calculation for braking resistor
    /// </summary>
    [Serializable]
    public class FreqConvBrakingResistorDimensioningResults : EqualityComparerBase<FreqConvBrakingResistorDimensioningResults>, ISerializable, Shared.Common.DomainModel.ICloneable<FreqConvBrakingResistorDimensioningResults>
    {
        
        public double? LoadCycleDuration { get; set; }

        public double? LoadRegenerativeDutyCycle { get; set; }

        public double? LoadMeanRegenerativePower { get; set; }

        public double? MeanBrakingPower { get; set; }

        public double? MaximumBrakingPowerFromLoad { get; set; }

        public double? MaximumBrakingPowerFromElectricalBrake { get; set; }

        public double? Utilization { get; set; }

        public bool CustomBrakingResistorSelected { get; set; }

        /// <summary>
        /// The explicit assignments give the same state as the defaults: every result unknown and
        /// no custom resistor chosen. Clone relies on this parameterless constructor before its
        /// object initializer sets each member.
        /// </summary>
        public FreqConvBrakingResistorDimensioningResults()
        {
            LoadCycleDuration = null;
            LoadRegenerativeDutyCycle = null;
            LoadMeanRegenerativePower = null;
            MeanBrakingPower = null;
            MaximumBrakingPowerFromLoad = null;
            MaximumBrakingPowerFromElectricalBrake = null;
            Utilization = null;
            CustomBrakingResistorSelected = false;
        }
        
        // Deserialize
        /// <summary>
        /// Used when deserialization takes place
        /// </summary>
        public FreqConvBrakingResistorDimensioningResults(SerializationInfo info, StreamingContext context)
        {
            // Walks the entries that were stored rather than asking for each name, because
            // SerializationInfo.GetValue throws for a name it does not hold. Any result omitted by
            // GetObjectData, and any unknown entry name, leaves the property at its initial null,
            // or false for the flag.
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                switch (entry.Name)
                {
                    case nameof(LoadCycleDuration):
                        LoadCycleDuration = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    case nameof(LoadRegenerativeDutyCycle):
                        LoadRegenerativeDutyCycle = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    case nameof(LoadMeanRegenerativePower):
                        LoadMeanRegenerativePower = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    case nameof(MeanBrakingPower):
                        MeanBrakingPower = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    case nameof(MaximumBrakingPowerFromLoad):
                        MaximumBrakingPowerFromLoad = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    case nameof(MaximumBrakingPowerFromElectricalBrake):
                        MaximumBrakingPowerFromElectricalBrake = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    case nameof(Utilization):
                        Utilization = (double?)info.GetValue(entry.Name, typeof(double?));
                        break;
                    // GetObjectData always writes this entry, so for data it wrote the flag is
                    // restored here and is never left at its default.
                    case nameof(CustomBrakingResistorSelected):
                        CustomBrakingResistorSelected = (bool)info.GetValue(entry.Name, typeof(bool));
                        break;
                }
            }
        }
        
        // Serialize
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("serialization info is null");

            // Each result is stored under its property name as a double only when it has a value.
            // For example, Utilization 0.8 is written as the entry "Utilization", whereas a null
            // Utilization writes nothing and the reading constructor leaves it null.
            if (LoadCycleDuration != null)
                info.AddValue(nameof(LoadCycleDuration), LoadCycleDuration, typeof(double));

            if (LoadRegenerativeDutyCycle != null)
                info.AddValue(nameof(LoadRegenerativeDutyCycle), LoadRegenerativeDutyCycle, typeof(double));

            if (LoadMeanRegenerativePower != null)
                info.AddValue(nameof(LoadMeanRegenerativePower), LoadMeanRegenerativePower, typeof(double));

            if (MeanBrakingPower != null)
                info.AddValue(nameof(MeanBrakingPower), MeanBrakingPower, typeof(double));

            if (MaximumBrakingPowerFromLoad != null)
                info.AddValue(nameof(MaximumBrakingPowerFromLoad), MaximumBrakingPowerFromLoad, typeof(double));

            if (MaximumBrakingPowerFromElectricalBrake != null)
                info.AddValue(nameof(MaximumBrakingPowerFromElectricalBrake), MaximumBrakingPowerFromElectricalBrake, typeof(double));

            if (Utilization != null)
                info.AddValue(nameof(Utilization), Utilization, typeof(double));

            // The flag is a plain bool, so it is written unconditionally.
            info.AddValue(nameof(CustomBrakingResistorSelected), CustomBrakingResistorSelected, typeof(bool));
        }

        /// <summary>
        /// The type pattern rejects null and any other type before the comparisons run.
        /// Nullable.Equals counts two nulls as equal and null against a value as unequal, so
        /// results that were never computed still match each other.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (!(obj is FreqConvBrakingResistorDimensioningResults otherDimensioningResults))
                return false;

            return Nullable.Equals(LoadCycleDuration, otherDimensioningResults.LoadCycleDuration) &&
                   Nullable.Equals(LoadRegenerativeDutyCycle, otherDimensioningResults.LoadRegenerativeDutyCycle) &&
                   Nullable.Equals(LoadMeanRegenerativePower, otherDimensioningResults.LoadMeanRegenerativePower) &&
                   Nullable.Equals(MeanBrakingPower, otherDimensioningResults.MeanBrakingPower) &&
                   Nullable.Equals(MaximumBrakingPowerFromLoad, otherDimensioningResults.MaximumBrakingPowerFromLoad) &&
                   Nullable.Equals(MaximumBrakingPowerFromElectricalBrake, otherDimensioningResults.MaximumBrakingPowerFromElectricalBrake) &&
                   Nullable.Equals(Utilization, otherDimensioningResults.Utilization) &&
                   CustomBrakingResistorSelected == otherDimensioningResults.CustomBrakingResistorSelected;
        }

        /// <summary>
        /// HashCode.Combine accepts at most eight arguments, and this call already passes eight. A
        /// ninth member would need a HashCode instance with Add calls instead. The order differs
        /// from Equals, which does not affect correctness.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(MeanBrakingPower, LoadCycleDuration, LoadRegenerativeDutyCycle, LoadMeanRegenerativePower, MaximumBrakingPowerFromLoad, MaximumBrakingPowerFromElectricalBrake, Utilization, CustomBrakingResistorSelected);

        /// <summary>
        /// Every member is a nullable double or a bool, so the copy shares nothing with the source,
        /// and changing a result on one instance leaves the other unchanged.
        /// </summary>
        public FreqConvBrakingResistorDimensioningResults Clone()
        {
            return new FreqConvBrakingResistorDimensioningResults
            {
                LoadCycleDuration = this.LoadCycleDuration,
                LoadRegenerativeDutyCycle = this.LoadRegenerativeDutyCycle,
                LoadMeanRegenerativePower = this.LoadMeanRegenerativePower,
                MeanBrakingPower = this.MeanBrakingPower,
                MaximumBrakingPowerFromLoad = this.MaximumBrakingPowerFromLoad,
                MaximumBrakingPowerFromElectricalBrake = this.MaximumBrakingPowerFromElectricalBrake,
                Utilization = this.Utilization,
                CustomBrakingResistorSelected = this.CustomBrakingResistorSelected
            };
        }
    }
}

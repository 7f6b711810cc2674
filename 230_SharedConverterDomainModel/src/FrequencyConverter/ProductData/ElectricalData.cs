/*
 * Holds the immutable electrical ratings of one frequency converter, extending the shared
 * electrical record with reluctance-system current, reference and output voltages, DC-link values,
 * regenerative current, mains frequency and braking values. The constructor hands the shared
 * ratings to the base and keeps the rest in get-only properties, so an instance does not change
 * after construction. Equals checks the base part first and then each own value, using
 * Compare.Double.IsEqual for the SZDouble values and plain equality for the flag and the
 * frequency. GetHashCode mixes the base hash with the same values, and Clone rebuilds an equal
 * instance through the constructor.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;

namespace Shared.Converter.DomainModel.FrequencyConverter.ProductData
{
    public class ElectricalData : BaseElectricalData, ICloneable<ElectricalData>
    {
        /// <summary>
        /// Nullable values here and below are optional for a product; the constructor stores null
        /// as given, with no defaults or checks.
        /// </summary>
        public SZDouble? RatedCurrent4ReluctanceSystem { get; }

        public SZDouble ReferenceVoltage { get; }

        public SZDouble OutputVoltageWithoutPulseEdgeModulation { get; }

        public SZDouble? OutputVoltageWithPulseEdgeModulation { get; }

        public SZDouble DCLinkVoltage { get; }

        public SZDouble? MaxRegenerativeCurrent { get; }

        public bool? DCLinkControlled { get; }

        public int? MainsFrequency { get; }

        public SZDouble? BrakingPowerMax { get; }

        public SZDouble? BrakingPowerRated { get; }

        public SZDouble? BrakingChopperCycleTime { get; }

        /// <summary>
        /// The parameters interleave base and own values: ratedCurrent, maxCurrent, the two
        /// overload currents, ratedPower, efficiency and maxDcLinkVoltage go to the base, and every
        /// other parameter is stored below.
        /// </summary>
        public ElectricalData(
            SZDouble ratedCurrent,
            SZDouble? ratedCurrent4ReluctanceSystem,
            SZDouble maxCurrent,
            SZDouble? maxRegenerativeCurrent,
            SZDouble? lowOverloadCurrent,
            SZDouble? highOverloadCurrent,
            SZDouble referenceVoltage,
            SZDouble outputVoltageWithoutPulseEdgeModulation,
            SZDouble? outputVoltageWithPulseEdgeModulation,
            SZDouble dcLinkVoltage,
            SZDouble maxDcLinkVoltage,
            bool? dcLinkControlled,
            SZDouble ratedPower,
            SZDouble? efficiency,
            int? mainsFrequency,
            SZDouble? brakingPowerMax,
            SZDouble? brakingPowerRated,
            SZDouble? brakingChopperCycleTime)
            : base(
                  ratedCurrent,
                  maxCurrent,
                  lowOverloadCurrent,
                  highOverloadCurrent,
                  ratedPower,
                  efficiency,
                  maxDcLinkVoltage)
        {
            RatedCurrent4ReluctanceSystem = ratedCurrent4ReluctanceSystem;
            ReferenceVoltage = referenceVoltage;
            OutputVoltageWithoutPulseEdgeModulation = outputVoltageWithoutPulseEdgeModulation;
            OutputVoltageWithPulseEdgeModulation = outputVoltageWithPulseEdgeModulation;
            DCLinkVoltage = dcLinkVoltage;
            DCLinkControlled = dcLinkControlled;
            MaxRegenerativeCurrent = maxRegenerativeCurrent;
            MainsFrequency = mainsFrequency;
            BrakingPowerMax = brakingPowerMax;
            BrakingPowerRated = brakingPowerRated;
            BrakingChopperCycleTime = brakingChopperCycleTime;
        }

        /// <summary>
        /// Null and foreign types give false before any field is read; a subclass instance passes
        /// the pattern test and is compared only on the fields known here.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not ElectricalData x)
            {
                return false;
            }

            // The base comparison runs first and && stops at the first mismatch, so later values
            // are read only when everything before matched. DCLinkControlled uses lifted bool?
            // equality, so null equals null but never equals true or false; MainsFrequency behaves
            // the same way for int?.
            return base.Equals(x) &&
                   Compare.Double.IsEqual(RatedCurrent4ReluctanceSystem, x.RatedCurrent4ReluctanceSystem) &&
                   Compare.Double.IsEqual(ReferenceVoltage, x.ReferenceVoltage) &&
                   Compare.Double.IsEqual(OutputVoltageWithoutPulseEdgeModulation, x.OutputVoltageWithoutPulseEdgeModulation) &&
                   Compare.Double.IsEqual(OutputVoltageWithPulseEdgeModulation, x.OutputVoltageWithPulseEdgeModulation) &&
                   Compare.Double.IsEqual(MaxRegenerativeCurrent, x.MaxRegenerativeCurrent) &&
                   Compare.Double.IsEqual(DCLinkVoltage, x.DCLinkVoltage) &&
                   DCLinkControlled == x.DCLinkControlled &&
                   MainsFrequency == x.MainsFrequency &&
                   Compare.Double.IsEqual(BrakingPowerMax, x.BrakingPowerMax) &&
                   Compare.Double.IsEqual(BrakingPowerRated, x.BrakingPowerRated) &&
                   Compare.Double.IsEqual(BrakingChopperCycleTime, x.BrakingChopperCycleTime);
        }

        /// <summary>
        /// Each value is added in a fixed sequence, since the result of HashCode depends on the
        /// order of the Add calls.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();

            // Adding the base hash lets the seven shared ratings take part without repeating them
            // here.
            hash.Add(base.GetHashCode());
            hash.Add(RatedCurrent4ReluctanceSystem);
            hash.Add(ReferenceVoltage);
            hash.Add(OutputVoltageWithoutPulseEdgeModulation);
            hash.Add(OutputVoltageWithPulseEdgeModulation);
            hash.Add(DCLinkVoltage);
            hash.Add(MaxRegenerativeCurrent);
            hash.Add(DCLinkControlled);
            hash.Add(MainsFrequency);
            hash.Add(BrakingPowerMax);
            hash.Add(BrakingPowerRated);
            hash.Add(BrakingChopperCycleTime);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Declared with new, so it hides the base Clone: a call made through a BaseElectricalData
        /// reference runs the base method, not this one.
        /// </summary>
        public new ElectricalData Clone()
        {
            // Named arguments keep each value in its slot even though the parameter order differs
            // from the property order; MaxDCLinkVoltage and the other shared ratings are read from
            // the base properties.
            return new ElectricalData(
                ratedCurrent: this.RatedCurrent,
                ratedCurrent4ReluctanceSystem: this.RatedCurrent4ReluctanceSystem,
                maxCurrent: this.MaxCurrent,
                maxRegenerativeCurrent: this.MaxRegenerativeCurrent,
                lowOverloadCurrent: this.LowOverloadCurrent,
                highOverloadCurrent: this.HighOverloadCurrent,
                referenceVoltage: this.ReferenceVoltage,
                outputVoltageWithoutPulseEdgeModulation: this.OutputVoltageWithoutPulseEdgeModulation,
                outputVoltageWithPulseEdgeModulation: this.OutputVoltageWithPulseEdgeModulation,
                dcLinkVoltage: this.DCLinkVoltage,
                maxDcLinkVoltage: this.MaxDCLinkVoltage,
                dcLinkControlled: this.DCLinkControlled,
                ratedPower: this.RatedPower,
                efficiency: this.Efficiency,
                mainsFrequency: this.MainsFrequency,
                brakingPowerMax: this.BrakingPowerMax,
                brakingPowerRated: this.BrakingPowerRated,
                brakingChopperCycleTime: this.BrakingChopperCycleTime);
        }
    }
}

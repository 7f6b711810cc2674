/*
 * Holds the electrical ratings of a motor module as read-only values. The base class keeps the
 * shared current, power, efficiency and DC-link voltage ratings, and this class adds power loss,
 * DC-link capacity and current, the integer DC-link carrying capacity, 24 V electronics
 * consumption and the rated current without overload. Every value is set once through the
 * constructor, so changing a rating means building a new instance, which is how Clone works.
 * Equals defers to the base comparison first, then checks the added values with the significance
 * comparer, except the integer capacity, which uses ==.
 */
using System;
using Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.MotorModule.ProductData
{
    public class MotorModuleElectricalData : BaseElectricalData, ICloneable<MotorModuleElectricalData>
    {
        public SZDouble? PowerLoss { get; }

        public SZDouble? DcLinkCapacity { get; }

        public SZDouble? DcLinkCurrent { get; }

        /// <summary>
        /// A plain nullable integer rather than a measured quantity, so Equals compares it with ==:
        /// two nulls are equal, and null against a value is not.
        /// </summary>
        public int? DCLinkCurrentCarryingCapacity { get; }

        /// <summary>
        /// The only added rating that is not nullable, so every instance carries a 24 V consumption
        /// figure.
        /// </summary>
        public SZDouble ElectronicsCurrentConsumption24V { get; }

        public SZDouble? RatedCurrentWoOverload { get; }

        /// <summary>
        /// Base and derived parameters are interleaved in this signature, and many share the same
        /// type, so swapping two arguments still compiles but stores the wrong rating.
        /// </summary>
        public MotorModuleElectricalData(SZDouble ratedCurrent, SZDouble maxCurrent, SZDouble? lowOverloadCurrent, SZDouble? highOverloadCurrent, SZDouble ratedPower, SZDouble? efficiency, SZDouble? powerLoss, SZDouble? dcLinkCapacity, SZDouble? dcLinkCurrent, SZDouble maxDcLinkVoltage, int? dCLinkCurrentCarryingCapacity, SZDouble electronicsCurrentConsumption24V, SZDouble? ratedCurrentWoOverload)
            : base(ratedCurrent, maxCurrent, lowOverloadCurrent, highOverloadCurrent, ratedPower, efficiency, maxDcLinkVoltage)
        {
            this.PowerLoss = powerLoss;
            this.DcLinkCapacity = dcLinkCapacity;
            this.DcLinkCurrent = dcLinkCurrent;
            this.DCLinkCurrentCarryingCapacity = dCLinkCurrentCarryingCapacity;
            this.ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
            this.RatedCurrentWoOverload = ratedCurrentWoOverload;
        }

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The reference check lets a comparison of an instance with itself skip the
            // value-by-value comparison.
            if (this == obj)
            {
                return true;
            }

            // The as cast yields null for an object of an unrelated type, so such an object is
            // never equal.
            var item = obj as MotorModuleElectricalData;

            if (item == null)
            {
                return false;
            }

            return base.Equals(item)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.PowerLoss, item.PowerLoss)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.DcLinkCapacity, item.DcLinkCapacity)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.DcLinkCurrent, item.DcLinkCurrent)
                   && this.DCLinkCurrentCarryingCapacity == item.DCLinkCurrentCarryingCapacity
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.ElectronicsCurrentConsumption24V, item.ElectronicsCurrentConsumption24V)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.RatedCurrentWoOverload, item.RatedCurrentWoOverload);
        }

        public override int GetHashCode()
        {
            // Mixes every added value that Equals compares into the base hash.
            return HashCode.Combine(base.GetHashCode(), this.PowerLoss, this.DcLinkCapacity, this.DcLinkCurrent, this.DCLinkCurrentCarryingCapacity, this.ElectronicsCurrentConsumption24V, this.RatedCurrentWoOverload);
        }

        public new MotorModuleElectricalData Clone()
        {
            // The arguments must follow the constructor order exactly. Declaring Clone with new
            // lets callers holding this type get a MotorModuleElectricalData back instead of the
            // base type.
            return new MotorModuleElectricalData(this.RatedCurrent, this.MaxCurrent, this.LowOverloadCurrent, this.HighOverloadCurrent, this.RatedPower, this.Efficiency, this.PowerLoss, this.DcLinkCapacity, this.DcLinkCurrent, this.MaxDCLinkVoltage, this.DCLinkCurrentCarryingCapacity, this.ElectronicsCurrentConsumption24V, this.RatedCurrentWoOverload);
        }
    }
}

/*
 * Immutable electrical ratings of a line module: seven SZDouble quantities, such as rated and
 * maximum power, DC-link capacity and current, 24 V electronics consumption and minimum supply
 * voltage, plus an optional integer DC-link current carrying capacity. Clone rebuilds every
 * SZDouble from its value and significant digits. Equals compares the fields one at a time and
 * returns false at the first mismatch.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.LineModule.ProductData
{
    public class LineModuleElectricalData: EqualityComparerBase<LineModuleElectricalData>, ICloneable<LineModuleElectricalData>
    {
        /// <summary>
        /// Arguments are positional and mostly of one type, so swapping two SZDouble arguments
        /// still compiles. The nullable int comes last.
        /// </summary>
        public LineModuleElectricalData(
            SZDouble ratedPower, 
            SZDouble maxPower,
            SZDouble dcLinkCapacity, 
            SZDouble maxDriveLineUp,
            SZDouble electronicsCurrentConsumption24V,
            SZDouble dclinkCurrent,
            SZDouble minSupplyVoltage,
            int? dCLinkCurrentCarryingCapacity)
        {
            RatedPower = ratedPower;
            MaxPower = maxPower;
            DcLinkCapacity = dcLinkCapacity;
            MaxDriveLineUp = maxDriveLineUp;
            ElectronicsCurrentConsumption24V = electronicsCurrentConsumption24V;
            DcLinkCurrent = dclinkCurrent;
            DCLinkCurrentCarryingCapacity = dCLinkCurrentCarryingCapacity;
            MinSupplyVoltage = minSupplyVoltage;
        }

        public SZDouble RatedPower { get; }

        public SZDouble MaxPower { get; }

        public SZDouble DcLinkCapacity { get; }

        public SZDouble MaxDriveLineUp { get; }

        public SZDouble ElectronicsCurrentConsumption24V { get; }

        public SZDouble DcLinkCurrent { get; }

        public SZDouble MinSupplyVoltage { get; }

        /// <summary>
        /// Null means no value was given; this is the only member that is not an SZDouble.
        /// </summary>
        public int? DCLinkCurrentCarryingCapacity { get; }

        /// <summary>
        /// Each SZDouble is reconstructed from Value and SigDigits rather than passed along, so the
        /// copy carries the same number and precision. The nullable int is copied as a value.
        /// </summary>
        public LineModuleElectricalData Clone()
        {
            return new LineModuleElectricalData(
                new SZDouble(RatedPower.Value, RatedPower.SigDigits),
                new SZDouble(MaxPower.Value, MaxPower.SigDigits),
                new SZDouble(DcLinkCapacity.Value, DcLinkCapacity.SigDigits),
                new SZDouble(MaxDriveLineUp.Value, MaxDriveLineUp.SigDigits),
                new SZDouble(ElectronicsCurrentConsumption24V.Value, ElectronicsCurrentConsumption24V.SigDigits),
                new SZDouble(DcLinkCurrent.Value, DcLinkCurrent.SigDigits),
                new SZDouble(MinSupplyVoltage.Value, MinSupplyVoltage.SigDigits), 
                DCLinkCurrentCarryingCapacity);
        }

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

            if (obj is not LineModuleElectricalData other)
            {
                return false;
            }

            if (!RatedPower.IsEqual(other.RatedPower))
            {
                return false;
            }
            
            if (!MaxPower.IsEqual(other.MaxPower))
            {
                return false;
            }
            
            if (!DcLinkCapacity.IsEqual(other.DcLinkCapacity))
            {
                return false;
            }
            
            if (!MaxDriveLineUp.IsEqual(other.MaxDriveLineUp))
            {
                return false;
            }
            
            if (!ElectronicsCurrentConsumption24V.IsEqual(other.ElectronicsCurrentConsumption24V))
            {
                return false;
            }
            if (!DcLinkCurrent.IsEqual(other.DcLinkCurrent))
            {
                return false;
            }
            if (!MinSupplyVoltage.IsEqual(other.MinSupplyVoltage))
            {
                return false;
            }

            // Lifted comparison of the nullable int: two nulls count as equal, while null against
            // 5, or 4 against 5, returns false.
            if (DCLinkCurrentCarryingCapacity != other.DCLinkCurrentCarryingCapacity)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine has overloads for at most eight values, and all eight are used
            // here. Adding a field means switching to an incremental HashCode, as other classes
            // here do.
            return HashCode.Combine(RatedPower, MaxPower, DcLinkCapacity, MaxDriveLineUp, ElectronicsCurrentConsumption24V,
                                    DcLinkCurrent, MinSupplyVoltage, DCLinkCurrentCarryingCapacity);
        }
    }
}

/*
 * Holds the five required supply settings and turns them into an AxisVoltages result: a DC-link
 * voltage, a fluctuation voltage and a DC-link fluctuation voltage. Calculate computes each value
 * fresh from the init-only properties on every call, so an instance has no other state. Clone and
 * the equality members treat those five properties as the instance's whole identity.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;
namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation
{
    public sealed class AxisVoltageCalculator : IAxisVoltageCalculator, ICloneable<IAxisVoltageCalculator>, IEquatable<AxisVoltageCalculator>
    {
        public required double SupplyVoltage { get; init; }

        public required double UnderVoltage { get; init; }

        public required AlmRegulationMode RegulationMode { get; init; }

        public required LineModule LineModuleType { get; init; }

        public required int FluctuationPercent { get; init; }

        public AxisVoltages Calculate()
        {
            DcLinkVoltageCalculator dcLinkVoltageCalculator = new(SupplyVoltage, UnderVoltage);
            // The drive type is fixed to MultiAxis, so only the voltages, line module and
            // regulation mode vary the result.
            double calculatedDcLinkVoltage = dcLinkVoltageCalculator.CalculateDcLinkVoltage(AxisDriveType.MultiAxis, LineModuleType, RegulationMode);
            // The fluctuation voltage is derived from UnderVoltage and the percent, not from
            // SupplyVoltage.
            double calculatedFluctVoltage = VoltageCalculatorForFluctuation.CalculateFluctuationVoltage(UnderVoltage, FluctuationPercent);
            // This step needs the fluctuation voltage from the line above. Its result is nullable
            // and is stored in the result unchanged.
            double? calculatedFluctDcLinkVoltage = VoltageCalculatorForFluctuation.CalculateDcLinkFluctuationVoltage(calculatedFluctVoltage, RegulationMode, LineModuleType);
            return new AxisVoltages
            {
                CalculatedDcLinkVoltage = calculatedDcLinkVoltage,
                CalculatedFluctVoltage = calculatedFluctVoltage,
                CalculatedFluctDcLinkVoltage = calculatedFluctDcLinkVoltage
            };
        }

        public IAxisVoltageCalculator Clone()
        {
            // Each required property must be set in this initializer, so a property added later
            // has to be copied here too.
            return new AxisVoltageCalculator
            {
                SupplyVoltage = this.SupplyVoltage,
                UnderVoltage = this.UnderVoltage,
                RegulationMode = this.RegulationMode,
                LineModuleType = this.LineModuleType,
                FluctuationPercent = this.FluctuationPercent
            };
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as AxisVoltageCalculator);
        }

        public bool Equals(AxisVoltageCalculator? other)
        {
            // The two voltages compare through Double.IsEqual rather than ==, while the enums and
            // the percent must match exactly. A null or differently typed argument yields false.
            return other != null &&
            Double.IsEqual(this.SupplyVoltage, other.SupplyVoltage)
            && Double.IsEqual(this.UnderVoltage, other.UnderVoltage)
            && this.RegulationMode == other.RegulationMode
            && this.LineModuleType == other.LineModuleType
            && this.FluctuationPercent == other.FluctuationPercent;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(SupplyVoltage, UnderVoltage, RegulationMode, LineModuleType, FluctuationPercent);
        }
    }
}

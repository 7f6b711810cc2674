/*
 * Stores the voltages computed for one case: terminal voltage, an optional terminal voltage with
 * Stf, DC link voltage and the converter series they belong to. Equals compares each voltage
 * through Double.IsEqual and the series by value, treating a null series as equal only to another
 * null series. The hash covers only the series, and Clone copies the series object as well.
 */
using System;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons
{
    public class CalculatedVoltages : EqualityComparerBase<CalculatedVoltages>, ICloneable<CalculatedVoltages>
    {
        public double TerminalVoltage { get; }
        public double? TerminalVoltageWithStf { get; }
        public double DcLinkVoltage { get; }
        public ConverterSeriesInfo ConverterSeriesInfo { get; }

        public CalculatedVoltages(double terminalVoltage, double? terminalVoltageWithStf, double dcLinkVoltage, ConverterSeriesInfo converterSeriesInfo)
        {
            TerminalVoltage = terminalVoltage;
            TerminalVoltageWithStf = terminalVoltageWithStf;
            DcLinkVoltage = dcLinkVoltage;
            ConverterSeriesInfo = converterSeriesInfo;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (obj is not CalculatedVoltages other)
                return false;

            if (!Double.IsEqual(TerminalVoltage, other.TerminalVoltage))
                return false;

            if (!Double.IsEqual(TerminalVoltageWithStf, other.TerminalVoltageWithStf))
                return false;

            if (!Double.IsEqual(DcLinkVoltage, other.DcLinkVoltage))
                return false;

            // When this series is null, the result is true only if the other series is also null;
            // otherwise ConverterSeriesInfo.Equals decides.
            return ConverterSeriesInfo?.Equals(other.ConverterSeriesInfo) ?? other.ConverterSeriesInfo == null;
        }

        public override int GetHashCode()
        {
            // Voltages are compared with a tolerance, so only the series info goes into the hash.
            return HashCode.Combine(ConverterSeriesInfo);
        }

        /// <summary>
        /// Unlike AmbientConditionsMotor.Clone, this copy does not share its series info object
        /// with the source, because it clones it.
        /// </summary>
        public CalculatedVoltages Clone()
        {
            return new CalculatedVoltages(
                TerminalVoltage,
                TerminalVoltageWithStf,
                DcLinkVoltage,
                ConverterSeriesInfo?.Clone());
        }
    }
}

/*
 * Holds the converter values a DC link power calculation needs: continuous terminal voltage, DC
 * link voltage, efficiency, an optional converter series id and nested power values. The class is
 * sealed and immutable. Equals compares the three doubles through Compare.Double.IsEqual and the
 * other two members through ObjectExtensions.ObjectsEqual. Clone deep-copies only the nested power
 * values.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public sealed class ConverterDataForDCLinkPowerCalculation : EqualityComparerBase<ConverterDataForDCLinkPowerCalculation>, ICloneable<ConverterDataForDCLinkPowerCalculation>
    {
        public double ContinuousTerminalVoltage { get; }

        public double DcLinkVoltage { get; }

        public double Efficiency { get; }

        public int? ConverterSeriesId { get; }

        public ConverterPowerValuesForDcLink ConverterPowerValues { get; }

        /// <summary>
        /// The series id is the second argument here, not the fourth as in the property order;
        /// Clone passes its arguments in this constructor order, so keep both aligned if parameters
        /// change.
        /// </summary>
        public ConverterDataForDCLinkPowerCalculation(double continuousTerminalVoltage, int? converterSeriesId,
            double dcLinkVoltage, double efficiency, ConverterPowerValuesForDcLink converterPowerValues)
        {
            ContinuousTerminalVoltage = continuousTerminalVoltage;
            DcLinkVoltage = dcLinkVoltage;
            Efficiency = efficiency;
            ConverterSeriesId = converterSeriesId;
            ConverterPowerValues = converterPowerValues;
        }

        public override bool Equals(object obj)
        {
            // A null obj fails the type pattern, so no separate null check is needed; the checks
            // then run in order and return false at the first mismatch.
            if (!(obj is ConverterDataForDCLinkPowerCalculation other))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(ContinuousTerminalVoltage, other.ContinuousTerminalVoltage))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(DcLinkVoltage, other.DcLinkVoltage))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(Efficiency, other.Efficiency))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(ConverterSeriesId, other.ConverterSeriesId))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(ConverterPowerValues, other.ConverterPowerValues))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ContinuousTerminalVoltage, DcLinkVoltage, Efficiency, ConverterSeriesId,
                ConverterPowerValues);
        }

        /// <summary>
        /// The doubles and the nullable int are values and are copied directly;
        /// ConverterPowerValues is cloned when present and stays null otherwise.
        /// </summary>
        public ConverterDataForDCLinkPowerCalculation Clone()
        {
            return new ConverterDataForDCLinkPowerCalculation(ContinuousTerminalVoltage, ConverterSeriesId,
                DcLinkVoltage, Efficiency, ConverterPowerValues?.Clone());
        }
    }
}

/*
 * Two immutable value types that carry an axis voltage calculation: the input holds the supply
 * voltage, undervoltage, regulation mode, line module type and a fluctuation percent, and the
 * result holds the calculated voltages. Each is set only through its constructor, cloned by
 * passing every property back into that constructor, and compared property by property. Input
 * doubles are compared with ==, result doubles with the IsEqual extension.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage
{
    /// <summary>
    /// Information for <see cref="ICalculateAxisVoltage"/> application service call
    /// </summary>
    public sealed class CalculateAxisVoltageInput : ICloneable<CalculateAxisVoltageInput>, IEquatable<CalculateAxisVoltageInput>
    {        
        /// <summary>
        /// Get-only properties set once in the constructor, so an input never changes after
        /// creation.
        /// </summary>
        public double SuplyVoltage { get; }
        public double UnderVoltage { get; }
        public AlmRegulationMode RegulationMode { get; }
        public LineModule LineModuleType { get; }
        public int FluctuationPercent { get; }


        /// <summary>
        /// Copies each argument to its property without checks; Clone relies on this parameter
        /// order.
        /// </summary>
        public CalculateAxisVoltageInput(double suplyVoltage, double underVoltage, AlmRegulationMode regulationMode,LineModule linemoduleType, int fluctuationPercent) 
        {
            this.SuplyVoltage = suplyVoltage;
            this.UnderVoltage = underVoltage;
            this.RegulationMode = regulationMode;
            this.LineModuleType = linemoduleType;
            this.FluctuationPercent= fluctuationPercent;
        }

        /// <inheritdoc />
        public CalculateAxisVoltageInput Clone()
        {
            // A new property must be added here as well, or the clone loses it.
            return new CalculateAxisVoltageInput(this.SuplyVoltage,this.UnderVoltage,this.RegulationMode,this.LineModuleType,this.FluctuationPercent);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The as cast turns null or any other type into null, which the typed Equals rejects.
            return this.Equals(obj as CalculateAxisVoltageInput);
        }

        /// <inheritdoc />
        public bool Equals(CalculateAxisVoltageInput other)
        {
            // Exact comparison: supply voltages of 400.0 and 400.0000001 make two inputs unequal.
            return other is not null &&
                   this.SuplyVoltage == other.SuplyVoltage &&
                   this.UnderVoltage == other.UnderVoltage &&
                   this.RegulationMode == other.RegulationMode &&
                   this.LineModuleType == other.LineModuleType &&
                   this.FluctuationPercent== other.FluctuationPercent;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines the same five properties that Equals compares.
            return HashCode.Combine(this.SuplyVoltage, this.UnderVoltage, this.RegulationMode, this.LineModuleType, this.FluctuationPercent);
        }
    }

    /// <summary>
    /// Immutable output of the axis voltage calculation, built only through its constructor.
    /// </summary>
    public sealed class CalculateAxisVoltageResult : ICloneable<CalculateAxisVoltageResult>, IEquatable<CalculateAxisVoltageResult>
    {
        public double CalculatedDcLinkVoltage { get; }
        public double CalculatedFlutctVoltage { get; }
        /// <summary>
        /// The only nullable value; it is passed to IsEqual as a nullable when compared.
        /// </summary>
        public double? CalculatedFluctDcLinkVoltage { get; }

        public CalculateAxisVoltageResult(double calcDcLinkVoltage, double calcFluctVoltage, double? dcLinkFluctVoltage)
        {
            this.CalculatedDcLinkVoltage = calcDcLinkVoltage;
            this.CalculatedFlutctVoltage = calcFluctVoltage;
            this.CalculatedFluctDcLinkVoltage = dcLinkFluctVoltage;
        }

        /// <inheritdoc />
        public CalculateAxisVoltageResult Clone()
        {
            return new CalculateAxisVoltageResult(this.CalculatedDcLinkVoltage, this.CalculatedFlutctVoltage, this.CalculatedFluctDcLinkVoltage);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return this.Equals(obj as CalculateAxisVoltageResult);
        }

        /// <inheritdoc />
        public bool Equals(CalculateAxisVoltageResult other)
        {
            // Unlike the input, the voltages are compared with IsEqual rather than ==.
            return other is not null &&
                   this.CalculatedDcLinkVoltage.IsEqual(other.CalculatedDcLinkVoltage) &&
                   this.CalculatedFlutctVoltage.IsEqual(other.CalculatedFlutctVoltage) &&
                   this.CalculatedFluctDcLinkVoltage.IsEqual(other.CalculatedFluctDcLinkVoltage);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same three properties that Equals compares.
            return HashCode.Combine(this.CalculatedDcLinkVoltage, this.CalculatedFlutctVoltage, this.CalculatedFluctDcLinkVoltage);
        }
    }
}

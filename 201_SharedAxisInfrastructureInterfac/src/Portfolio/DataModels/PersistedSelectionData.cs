using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels
{
    /// <summary>Serializable selection data for a portfolio element.</summary>
    public sealed record PersistedSelectionData
    {
        /// <summary>Gets the supply system voltage level.</summary>
        public required PersistedSupplySystemVoltageLevel SupplySystemVoltageLevel { get; init; }

        /// <summary>Gets the standard supply voltage in volts.</summary>
        public required int StandardVoltageOfSupplySystem { get; init; }

        /// <summary>Gets the permanently divergent supply voltage in volts.</summary>
        public required int PermanentlyDivergentSupplyVoltage { get; init; }

        /// <summary>Gets the supply frequency in hertz.</summary>
        public required int Frequency { get; init; }

        /// <summary>Gets the number of supply phases.</summary>
        public required int Phases { get; init; }

        /// <summary>Gets a value indicating whether short-term fluctuation is enabled.</summary>
        public required bool ShortTermFluctuationEnabled { get; init; }

        /// <summary>Gets the short-term fluctuation percentage.</summary>
        public required int FluctuationPercent { get; init; }

        /// <summary>Gets a value indicating whether ambient temperatures are shared between axes.</summary>
        public required bool IsAmbientTemperatureCombined { get; init; }

        /// <summary>Gets the motor ambient temperature in degrees Celsius.</summary>
        public required int Temperature4Motor { get; init; }

        /// <summary>Gets the converter ambient temperature in degrees Celsius.</summary>
        public required int Temperature4FrequencyConverter { get; init; }

        /// <summary>Gets a value indicating whether installation altitude is shared between axes.</summary>
        public required bool IsInstallationAltitudeCombined { get; init; }

        /// <summary>Gets the motor installation altitude in meters.</summary>
        public required int Altitude4Motor { get; init; }

        /// <summary>Gets the converter installation altitude in meters.</summary>
        public required int Altitude4FrequencyConverter { get; init; }

        /// <summary>Gets the coolant temperature selection.</summary>
        public required PersistedCoolantTemperatureSelection CoolantTemperatureSelection { get; init; }

        /// <summary>Gets the coolant temperature in degrees Celsius.</summary>
        public required double CoolantTemperature { get; init; }

        /// <summary>Gets the dust explosion protection setting.</summary>
        public required PersistedExplosionProtectionDust ExplosionProtectionDust { get; init; }

        /// <summary>Gets the gas explosion protection setting.</summary>
        public required PersistedExplosionProtectionGas ExplosionProtectionGas { get; init; }

        /// <summary>Gets the required safety functions.</summary>
        public required PersistedSafetyFunctions SafetyFunctions { get; init; }

        /// <summary>Gets the selected safety actual-value sensing type value.</summary>
        public required int SelectedSafetyActualValueSensing { get; init; }

        /// <summary>Gets the selected safety integrity level value.</summary>
        public required int SelectedSafetyIntegrityLevel { get; init; }

        /// <summary>Gets the ordered gearbox series preferences.</summary>
        public required IReadOnlyList<PersistedPossibleOptionBase> GearboxSeries { get; init; }

        /// <summary>Gets the ordered motor series preferences.</summary>
        public required IReadOnlyList<PersistedPossibleOptionBase> MotorSeries { get; init; }

        /// <summary>Gets the ordered frequency converter series preferences.</summary>
        public required IReadOnlyList<PersistedPossibleOptionBase> FrequencyConverterSeries { get; init; }

        /// <summary>Gets the portfolio country identifier.</summary>
        public required string CountryId { get; init; }

        /// <summary>Gets the portfolio gearbox settings.</summary>
        public required PersistedGearboxPortfolio Gearbox { get; init; }

        /// <summary>Gets the product certificate settings.</summary>
        public required PersistedProductCertificates ProductCertificates { get; init; }

        /// <summary>Gets the regenerative braking technology setting.</summary>
        public required PersistedTechnologyRegenerativeBrake RegenerativeBrake { get; init; }

        /// <summary>Gets the fieldbus technology setting.</summary>
        public required PersistedTechnologyFieldbus FieldBus { get; init; }

        /// <summary>Gets the portfolio installation setting.</summary>
        public required PersistedInstallation Installation { get; init; }

        /// <summary>Gets the portfolio mounting setting.</summary>
        public required PersistedFcMounting Mounting { get; init; }

        /// <summary>Gets the axis drive type.</summary>
        public required PersistedAxisDriveType AxisDriveType { get; init; }

        /// <summary>Gets the line module selection.</summary>
        public required PersistedLineModule LineModule { get; init; }

        /// <summary>Gets the motion control technology setting.</summary>
        public required PersistedTechnologyMotionControl MotionControl { get; init; }

        /// <summary>Gets the numerical control type setting.</summary>
        public required PersistedTechnologyNumericalControlType NumericalControlType { get; init; }

        /// <summary>Gets the speed control mode setting.</summary>
        public required PersistedTechnologySpeedControlMode SpeedControlMode { get; init; }

        /// <summary>Gets the motor solution setting.</summary>
        public required PersistedMotorSolution MotorSolution { get; init; }

        /// <summary>Gets the drive-based control mode.</summary>
        public required PersistedControlMode ControlMode { get; init; }

        /// <summary>Gets the drive-based ALM regulation mode.</summary>
        public required PersistedAlmRegulationMode AlmRegulationMode { get; init; }

        /// <inheritdoc />
        public override string ToString()
        {
            // Builds the same "Name { Member = value, ... }" text that records print by default,
            // e.g. "PersistedSelectionData { SupplySystemVoltageLevel = ..., Frequency = 50, ...
            // }". Property values appear in the order they are declared.
            StringBuilder stringBuilder = new StringBuilder();
            // The type name is a literal, so renaming the record does not change this prefix. Keep
            // the two in step if the printed name matters.
            stringBuilder.Append("PersistedSelectionData");
            stringBuilder.Append(" { ");
            // PrintMembers writes each property as "Name = value", separated by ", ". It returns
            // true only when it wrote at least one member. The extra space is then added so the
            // last value does not run into the closing brace.
            if (PrintMembers(stringBuilder))
            {
                stringBuilder.Append(' ');
            }

            // This brace is appended whether or not any members were printed. With no members the
            // result is "PersistedSelectionData { }", because the opening " { " already ends in a
            // space.
            stringBuilder.Append('}');
            return stringBuilder.ToString();
        }
    }
}

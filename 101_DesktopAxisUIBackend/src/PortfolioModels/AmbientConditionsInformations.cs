/*
 * Holds one immutable snapshot of ambient conditions for a portfolio selection: installation
 * altitudes and ambient temperatures for motor and frequency converter, the coolant temperature
 * choice and value, minimal gas and dust explosion protection, and two flags for combining
 * altitudes and temperatures. The constructor fixes all ten values and they are exposed read-only.
 * Next to them the class exposes the selectable option lists from AmbientConditionsConstants.
 * Equality and hashing cover only the ten constructor values, so two snapshots built from the same
 * inputs compare equal.
 */
using Desktop.Common.Infrastructure.Commons.CommonUIPrinting.PortfolioSelection;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;
using static Desktop.Common.Infrastructure.Commons.CommonUIPrinting.PortfolioSelection.AmbientConditionsConstants;

namespace Desktop.Axis.UI.Backend.PortfolioModels {
    public sealed class AmbientConditionsInformations : System.IEquatable<AmbientConditionsInformations> {
        /// <summary>
        /// Each option list is assigned once per instance from AmbientConditionsConstants. None of
        /// them appear in Equals or GetHashCode, so they never make two snapshots unequal.
        /// </summary>
        public IReadOnlyList<int> InstAltMotorList { get; } = AmbientConditionsConstants.InstAltMotorList;

        public IReadOnlyList<int> InstAltMotorListExtraLowVoltage { get; } = AmbientConditionsConstants.InstAltMotorList;

        public IReadOnlyList<int> TempMotorList { get; } = AmbientConditionsConstants.TempMotorList;

        public IReadOnlyList<int> TempMotorListExtraLowVoltage { get; } = AmbientConditionsConstants.TempMotorListExtraLowVoltage;
        public IReadOnlyList<int> InstAltFreqConvList { get; } = AmbientConditionsConstants.InstAltFreqConvList;

        public IReadOnlyList<int> TempFreqConvList { get; } = AmbientConditionsConstants.TempFreqConvList;

        public IReadOnlyDictionary<CoolantTemperatureSelection, string> CoolantTemperatureSelectionList { get; } = AmbientConditionsConstants.CoolantTemperatureSelectionList;

        public IReadOnlyList<string> MinimalExplosionGasList { get; } = AmbientConditionsConstants.MinimalExplosionGasList;

        public IReadOnlyList<string> MinimalExplosionDustList { get; } = AmbientConditionsConstants.MinimalExplosionDustList;

        /// <summary>
        /// Arguments are assigned to properties one to one with no range checks, so altitudes and
        /// temperatures are stored as given, including zero or negative values.
        /// </summary>
        public AmbientConditionsInformations(
            int altitudeMotor,
            int temperatureMotor,
            int altitudeFreqConv,
            int temperatureFreqConv,
            CoolantTemperatureSelection coolantTemperatureSelection,
            NumericInputValue coolantTemperature,
            ExplosionProtectionGasPortfolio minimalExplosionGas,
            ExplosionProtectionDustPortfolio minimalExplosionDust,
            bool combineInstallationAltitudes,
            bool combineAmbientTemperatures) {
            InstallationAltitudeMotor = altitudeMotor;
            AmbientTemperatureMotor = temperatureMotor;
            InstallationAltitudeFreqConv = altitudeFreqConv;
            AmbientTemperatureFreqConv = temperatureFreqConv;
            CoolantTemperatureSelection = coolantTemperatureSelection;
            CoolantTemperature = coolantTemperature;
            MinimalExplosionGas = minimalExplosionGas;
            MinimalExplosionDust = minimalExplosionDust;
            CombineInstallationAltitudes = combineInstallationAltitudes;
            CombineAmbientTemperatures = combineAmbientTemperatures;
        }

        public int InstallationAltitudeMotor { get; }

        public int AmbientTemperatureMotor { get; }

        public int InstallationAltitudeFreqConv { get; }

        public int AmbientTemperatureFreqConv { get; }

        public CoolantTemperatureSelection CoolantTemperatureSelection { get; }

        public NumericInputValue CoolantTemperature { get; }

        public ExplosionProtectionGasPortfolio MinimalExplosionGas { get; }

        public ExplosionProtectionDustPortfolio MinimalExplosionDust { get; }

        public bool CombineInstallationAltitudes { get; }

        public bool CombineAmbientTemperatures { get; }

        public override bool Equals(object obj) {
            // The as cast gives null for an object of any other type, so the typed Equals returns
            // false both for that and for null.
            return Equals(obj as AmbientConditionsInformations);
        }

        public bool Equals(AmbientConditionsInformations other) {
            return other != null &&
                   InstallationAltitudeMotor == other.InstallationAltitudeMotor &&
                   AmbientTemperatureMotor == other.AmbientTemperatureMotor &&
                   InstallationAltitudeFreqConv == other.InstallationAltitudeFreqConv &&
                   AmbientTemperatureFreqConv == other.AmbientTemperatureFreqConv &&
                   CoolantTemperatureSelection == other.CoolantTemperatureSelection &&
                   System.Collections.Generic.EqualityComparer<NumericInputValue>.Default.Equals(CoolantTemperature, other.CoolantTemperature) &&
                   MinimalExplosionGas == other.MinimalExplosionGas &&
                   MinimalExplosionDust == other.MinimalExplosionDust &&
                   CombineInstallationAltitudes == other.CombineInstallationAltitudes &&
                   CombineAmbientTemperatures == other.CombineAmbientTemperatures;
        }

        public override int GetHashCode() {
            // Starts from a seed multiplied by -1521134295, then for each field multiplies the
            // running value by that factor and adds the field's hash, in the same field order as
            // Equals. The seed product is wrapped in unchecked because that constant expression
            // overflows and would not compile otherwise. Because the same ten fields feed Equals,
            // equal snapshots always get equal hashes.
            return (((((((((unchecked(1376975159 * -1521134295) + InstallationAltitudeMotor.GetHashCode()) * -1521134295 + AmbientTemperatureMotor.GetHashCode()) * -1521134295 + InstallationAltitudeFreqConv.GetHashCode()) * -1521134295 + AmbientTemperatureFreqConv.GetHashCode()) * -1521134295 + CoolantTemperatureSelection.GetHashCode()) * -1521134295 + System.Collections.Generic.EqualityComparer<NumericInputValue>.Default.GetHashCode(CoolantTemperature)) * -1521134295 + MinimalExplosionGas.GetHashCode()) * -1521134295 + MinimalExplosionDust.GetHashCode()) * -1521134295 + CombineInstallationAltitudes.GetHashCode()) * -1521134295 + CombineAmbientTemperatures.GetHashCode();
        }
    }
}

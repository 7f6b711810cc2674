// Current and power of a user-defined load from the net voltage, the phase count and the power factor that its kind of load allows.
using System;
using System.Linq;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// I = P / (k · U · cos φ), with k = 1 for a single-phase load and √3 for a three-phase load.
    /// Resistive kinds run at cos φ = 1; the others may lie anywhere between
    /// <see cref="MinimumPowerFactor"/> and 1, and are taken at <see cref="TypicalPowerFactor"/> by default.
    /// </summary>
    public static class UserDefinedLoadCalculationHelper
    {
        public const double MinimumPowerFactor = 0.3;
        public const double TypicalPowerFactor = 0.85;

        private static readonly KindOfLoad[] ResistiveKinds =
            [KindOfLoad.AC1, KindOfLoad.AC21_Heater, KindOfLoad.AC21_Resistive, KindOfLoad.Resistive];

        public static double CalculateMinElectricalCurrent(this UserDefinedLoadModel load, bool isSinglePhaseLoad, double netVoltageRms, double powerR)
            => Current(powerR, netVoltageRms, isSinglePhaseLoad, 1.0);

        public static double CalculateMaxElectricalCurrent(this UserDefinedLoadModel load, bool isSinglePhaseLoad, double netVoltageRms, double powerR)
            => Current(powerR, netVoltageRms, isSinglePhaseLoad, IsResistive(load) ? 1.0 : MinimumPowerFactor);

        public static double CalculateDefaultElectricalCurrent(this UserDefinedLoadModel load, bool isSinglePhaseLoad, double netVoltageRms, double powerR)
            => Current(powerR, netVoltageRms, isSinglePhaseLoad, DefaultPowerFactor(load));

        public static double CalculateDefaultElectricalPowerInWatts(this UserDefinedLoadModel load, bool isSinglePhaseLoad, double netVoltageRms, double current)
            => PhaseFactor(isSinglePhaseLoad) * netVoltageRms * current * DefaultPowerFactor(load);

        private static double Current(double power, double voltage, bool isSinglePhaseLoad, double powerFactor)
        {
            var denominator = PhaseFactor(isSinglePhaseLoad) * voltage * powerFactor;
            return denominator > 0 ? power / denominator : 0;
        }

        private static double PhaseFactor(bool isSinglePhaseLoad) => isSinglePhaseLoad ? 1.0 : Math.Sqrt(3);

        private static bool IsResistive(UserDefinedLoadModel load) => load != null && ResistiveKinds.Contains(load.KindOfLoad);

        private static double DefaultPowerFactor(UserDefinedLoadModel load) => IsResistive(load) ? 1.0 : TypicalPowerFactor;
    }
}

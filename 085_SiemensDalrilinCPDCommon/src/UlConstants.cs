/*
 * Holds fixed UL defaults and conversions for motor feeders, namely the selectable horsepower
 * ratings per main-circuit voltage, a horsepower-to-kW table, default factors and limits, and
 * full-load current formulas. Most current calculations share one formula, horsepower times watts
 * per HP divided by ChainingFactor times the line voltage times a factor. They differ only in
 * which factor they solve for and in how they round. Catalogue values from UlDefaultLoadProperties
 * take priority where they exist, and the formulas with default factors are used otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common;

public static class UlConstants
{
    /// <summary>
    /// Every rating in these per-voltage lists is a key of m_HP_to_kW, so ConvertHorsePowerTokW
    /// accepts any value that GetPowersFromVoltage offers.
    /// </summary>
    private static readonly IList<double> m_AvailablePowersAt240V =
        [1, 3, 5, 7.5, 10, 25, 30, 40, 50, 60, 75, 100, 125, 150, 200, 250, 300];

    private static readonly IList<double> m_AvailablePowersAt480V =
        [1, 2, 3, 5, 7.5, 10, 15, 20, 25, 30, 40, 50, 60, 75, 100, 125, 150, 200, 250, 300, 350, 400];

    private static readonly IList<double> m_AvailablePowersAt480_277V = [1, 2, 3, 5, 7.5, 10, 15, 20, 25, 30, 40, 50, 60, 75];
    private static readonly IList<double> m_AvailablePowersAt600V = [1, 2, 3, 5, 7.5, 10, 15, 20, 25, 30, 40, 50, 60, 75, 100, 125];
    private static readonly IList<double> m_AvailablePowersAt600_347V = [1, 2, 3, 5, 7.5, 10, 15, 20, 25, 30, 40, 50, 60, 75];

    /// <summary>
    /// Only five voltages are mapped, and looking up any other UlMainCircuitVoltage in
    /// GetPowersFromVoltage throws KeyNotFoundException.
    /// </summary>
    private static readonly IReadOnlyDictionary<UlMainCircuitVoltage, IList<double>> m_VoltageToAvailablePowersDictionary =
        new Dictionary<UlMainCircuitVoltage, IList<double>>
            {
                {UlMainCircuitVoltage.AC240, m_AvailablePowersAt240V},
                {UlMainCircuitVoltage.AC480, m_AvailablePowersAt480V},
                {UlMainCircuitVoltage.AC480Y_277, m_AvailablePowersAt480_277V},
                {UlMainCircuitVoltage.AC600, m_AvailablePowersAt600V},
                {UlMainCircuitVoltage.AC600Y_347, m_AvailablePowersAt600_347V}
            };

    /// <summary>
    /// The lookup uses exact double keys, so a rating missing from the table, such as 2.5, cannot
    /// be converted.
    /// </summary>
    private static readonly IReadOnlyDictionary<double, double> m_HP_to_kW =
        new Dictionary<double, double>
            {
                //Key = HP
                {1, 0.75},
                {2, 1.5},
                {3, 2.2},        //either 2.2 or 2.25 (values differ for both voltages - prioritised 2.2 as default)
                {5, 3.7},
                {7.5, 5.5},
                {10, 7.5},
                {15, 11},
                {20, 15},
                {25, 18.5},
                {30, 22},
                {40, 30},
                {50, 37},
                {60, 45},
                {75, 55},
                {100, 75},
                {125, 90},
                {150, 110},
                {200, 160},
                {250, 185},
                {300, 225},
                {350, 250},
                {400, 315}
            };

    public const double HorsePowerToWattFactor = 745.699872;
    public static readonly int MinimumAmbientAirTemperatureOutside = -22;
    public static readonly int MaximumAmbientAirTemperatureOutside = 104;
    public static readonly int MinimumCableLength = Constants.CableLengthMin;
    public static readonly int MaximumCableLength = Constants.CableLengthMax;
    public static readonly double DefaultPowerFactor = 0.97;
    public static readonly double DefaultEfficiencyFactor = 0.93;
    public static readonly double DefaultServiceFactor = 1;
    public static readonly double ServiceFactorThreshold = 1.15;
    public static readonly double CurrentReductionByServiceFactor = 0.9;
    public static readonly double MaximumInfeedShortCircuitCurrentRating = 200.0;

    /// <summary>
    /// Zero maps to 0 before the lookup. Any value not in the table throws NotSupportedException
    /// instead of being interpolated, while 7.5 HP, for example, gives 5.5 kW.
    /// </summary>
    public static double ConvertHorsePowerTokW(double hP)
    {
        if (hP.IsZero())
        {
            return 0;
        }

        return m_HP_to_kW.TryGetValue(hP, out var result) ? result : throw new NotSupportedException();
    }

    public static IReadOnlyList<double> GetPowersFromVoltage(UlMainCircuitVoltage voltage)
    {
        // Copies the shared list on each call, so callers cannot change the stored ratings through
        // the returned view.
        return m_VoltageToAvailablePowersDictionary[voltage].ToList().AsReadOnly();
    }

    public static IReadOnlyList<double> RatedCurrents { get; } = new List<double> {15, 30, 45, 60, 100, 200};

    /// <summary>
    /// Uses the catalogue FLA when the rating is listed for that voltage. Otherwise it divides the
    /// minimum FLA by 0.97 × 0.93 = 0.9021, so a minimum of 10 A becomes 11.0852 and rounds to
    /// 11.09.
    /// </summary>
    public static double GetDefaultFlaCurrentFromPowerAndVoltage(double horsePower, UlMainCircuitVoltage voltage)
    {
        var voltageInt = CableDataUl.GetVoltage(voltage);

        var efficiencyFactor = UlDefaultLoadProperties.GetLoadProperty(horsePower, voltageInt);

        //In case the hp is not part of the catalogue, calculate back with default values
        return efficiencyFactor is null
                   ? Math.Round(GetMinFlaCurrentFromPowerAndVoltage(horsePower, voltage) / (DefaultPowerFactor * DefaultEfficiencyFactor), 2, MidpointRounding.AwayFromZero)
                   : efficiencyFactor.Fla;
    }


    /// <summary>
    /// Dividing by 0.4 makes the maximum 2.5 times the minimum FLA, so a minimum of 4 A gives 10 A
    /// before RoundDown to two decimals.
    /// </summary>
    public static double GetMaxFlaCurrentFromPowerAndVoltage(double horsePower, UlMainCircuitVoltage voltage)
    {
        return MathExtensions.RoundDown(GetMinFlaCurrentFromPowerAndVoltage(horsePower, voltage) / 0.4, 2);
    }

    public static double GetMinFlaCurrentFromPowerAndVoltage(double horsePower, UlMainCircuitVoltage voltage)
    {
        // The minimum FLA assumes a combined factor of 0.99 in the denominator. Any smaller
        // factor, as in the default FLA, gives a larger current.
        return MathExtensions.RoundUp(horsePower * HorsePowerToWattFactor / (Constants.ChainingFactor * CableDataUl.GetVoltage(voltage) * 0.99), 2);
    }

    public static double GetFlcCurrentFromPowerAndVoltage(double horsePower, UlMainCircuitVoltage voltage)
    {
        var flc = CableDataUl.GetFlcCurrentForHorsePower(horsePower, CableDataUl.GetVoltage(voltage), true);
        return flc;
    }

    public static int MaximumAmbientAirTemperatureInsideDirectOnline { get; } = 75; //71 + 4 tolerance

    public static IReadOnlyList<UlCrossSection> MinimumCrossSectionOptions { get; } =
        new List<UlCrossSection> {UlCrossSection.AWG_12, UlCrossSection.AWG_10, UlCrossSection.AWG_8, UlCrossSection.AWG_6, UlCrossSection.AWG_4}.AsReadOnly();

    /// <summary>
    /// Zero horsepower gives 0. An unlisted rating falls back to 0.92, and a catalogue efficiency
    /// is stored as a percentage, so 91 becomes 0.91.
    /// </summary>
    public static double GetDefaultEfficiency(double horsePower, UlMainCircuitVoltage voltage)
    {
        if (horsePower.IsZero())
        {
            return 0;
        }

        var voltageInt = CableDataUl.GetVoltage(voltage);

        //In case the hp is not part of the catalogue, use default values
        var efficiency = UlDefaultLoadProperties.GetLoadProperty(horsePower, voltageInt);

        return efficiency is null ? 0.92 : efficiency.Efficiency / 100;
    }

    /// <summary>
    /// Solves the shared formula for the factor at a given FLA and rounds up to three decimals. A
    /// zero current returns 0 instead of dividing by zero.
    /// </summary>
    public static double CalculateMinimumEfficiencyFactor(double horsePower, UlMainCircuitVoltage voltage, double flaCurrent)
    {
        if (flaCurrent.IsZero())
        {
            return 0;
        }

        return MathExtensions.RoundUp(horsePower * HorsePowerToWattFactor / (Constants.ChainingFactor * CableDataUl.GetVoltage(voltage) * flaCurrent), 3);
    }

    /// <summary>
    /// Solves the same formula for the power factor with efficiency also in the denominator. A zero
    /// current or zero efficiency returns 0 to avoid dividing by zero.
    /// </summary>
    public static double CalculatePowerFactorFromEfficiency(double horsePower, UlMainCircuitVoltage voltage, double flaCurrent, double efficiencyFactor)
    {
        if (flaCurrent.IsZero() || efficiencyFactor.IsZero())
        {
            return 0;
        }

        return MathExtensions.RoundUp(horsePower * HorsePowerToWattFactor / (Constants.ChainingFactor * CableDataUl.GetVoltage(voltage) * flaCurrent * efficiencyFactor), 3);
    }

    public static IReadOnlyList<double> ServiceFactorOptions { get; } = new List<double> {1.0, 1.15};

    /// <summary>
    /// Only 60 Hz is offered, so SupportedFrequencies holds exactly one value.
    /// </summary>
    public static class Frequencies
    {
        public const int Frequency60Hz = 60;
        public static readonly IReadOnlyList<int> SupportedFrequencies = new ReadOnlyCollection<int>(new List<int> {Frequency60Hz});
    }
}

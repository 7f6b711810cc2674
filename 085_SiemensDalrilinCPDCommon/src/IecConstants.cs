/*
 * Holds the IEC constants for motor load feeders and maps a supply voltage and a motor efficiency
 * class to a fixed table of power/current rows. GetPowerCurrentPairsFromVoltage chooses the table
 * in two steps: a switch on the voltage, then a switch on the class. The current, power and
 * default-value queries all go through it, so an unsupported voltage or class gives an empty
 * sequence instead of an error. GetDefaultPower also uses GetMinimumCurrent and GetMaximumCurrent.
 * These bound the plausible current for a power by dividing by the extreme CosPhi and
 * EfficiencyFactor values. All state is static, set once by initialisers, and the nested classes
 * hold the supported voltages, frequencies and factor ranges.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Cyravex.Plugin.Product.ElectricalSettings;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Cyravex.Plugin.Product.LoadFeeder;
using Isolation = Cyravex.Plugin.Product.LoadFeeder.Isolation;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Static holder with no instance state. Its properties and fields are set by static
    /// initialisers in declaration order. None of the shown initialisers reads another member, so
    /// their order does not matter today.
    /// </summary>
    public static class IecConstants
    {
        /// <summary>
        /// Minimum allowed current from voltage and power
        /// </summary>
        /// <param name="power"></param>
        public static double GetMinimumCurrent(int power, int voltage)
        {
            // Only an exact zero voltage is caught. Without this check the denominator would be
            // zero, and the floating-point division would give infinity or NaN instead of
            // throwing.
            if (voltage == 0) return 0;
            // Both cos phi and efficiency are 1.0 here, the largest values in the nested classes,
            // so the denominator is as large as it can be and the current as small as it can be.
            // The factors are doubles, so the division is done in floating point even though power
            // and voltage are ints. The result goes through RoundUp(2); GetMaximumCurrent uses
            // RoundDown(2).
            return (power / (voltage * Constants.ChainingFactor * CosPhi.Maximum * EfficiencyFactor.Maximum)).RoundUp(2);
        }

        /// <summary>
        /// Maximum allowed current from voltage and power
        /// </summary>
        /// <param name="power"></param>
        public static double GetMaximumCurrent(int power, int voltage)
        {
            // Same zero guard as GetMinimumCurrent, so both bounds are 0 for a zero voltage and no
            // positive current can fall inside that window.
            if (voltage == 0) return 0;
            // Cos phi and efficiency are both 0.5 here, so the denominator is a quarter of the one
            // in GetMinimumCurrent. Before rounding, the maximum is therefore four times the
            // minimum for the same power and voltage: if the minimum works out to x A, the maximum
            // is 4x A. GetDefaultPower treats the range from minimum to maximum as the window in
            // which a current is accepted for a power.
            return (power / (voltage * Constants.ChainingFactor * CosPhi.Minimum * EfficiencyFactor.Minimum)).RoundDown(2);
        }

        /// <summary>
        /// A get-only property whose body returns the literal 20 on every read. Its unit is not
        /// stated in this class, so check callers for how it is applied before changing it.
        /// </summary>
        public static int SHORT_CIRCUIT_TRIP_CURRENT_TOLERANCE => 20;

        /// <summary>
        /// The supported cable types
        /// </summary>
        public static IEnumerable<CableTypeSelectionIec> GetSupportedCableTypes()
        {
            // Builds a new array on every call, so a caller that casts and changes the result does
            // not affect later calls. It pairs each of the two conductor materials with each of
            // the three isolation kinds, aluminium first, six entries in all. Isolation here is
            // the alias declared at the top for the LoadFeeder Isolation type.
            return new CableTypeSelectionIec[]
            {
                new CableTypeSelectionIec(ConductorMaterial.Alu, Isolation.PVC),
                new CableTypeSelectionIec(ConductorMaterial.Alu, Isolation.Butyl),
                new CableTypeSelectionIec(ConductorMaterial.Alu, Isolation.XLPE),
                new CableTypeSelectionIec(ConductorMaterial.Copper, Isolation.PVC),
                new CableTypeSelectionIec(ConductorMaterial.Copper, Isolation.Butyl),
                new CableTypeSelectionIec(ConductorMaterial.Copper, Isolation.XLPE)
            };
        }

        /// <summary>
        /// Returns every current listed for exactly the given power in the table chosen by voltage
        /// and class. Matching uses equality on the integer power, so a power between steps, such
        /// as 1000 between 750 and 1100, gives an empty sequence and not the nearest row. The query
        /// is deferred and runs again each time it is enumerated.
        /// </summary>
        public static IEnumerable<double> GetDefaultCurrents(int voltage, int power, MotorEfficiencyClass motorEfficiencyClass)
        {
            // The lookup returns an empty sequence for an unsupported voltage or class, so the
            // result below is then empty as well.
            var powerCurrentAssocation = GetPowerCurrentPairsFromVoltage(voltage, motorEfficiencyClass);
            // Each shown table lists a power once, so a match gives one current. For example, 400
            // V, Ie2, 4000 gives 8.5, and 500 V, Ie3, 7500 gives 10. A query for 40 at 690 V gives
            // nothing, because the 690 V tables start at 60.
            return powerCurrentAssocation?.Where(pair => pair.Power == power).Select(pair => pair.Current);
        }
        
        /// <summary>
        /// Maps a current back to a table power in two stages. The first stage takes the smallest
        /// listed power whose listed current reaches the input. If that finds nothing, or the
        /// current is below the computed minimum for that power, the second stage takes the largest
        /// power whose computed window from GetMinimumCurrent to GetMaximumCurrent contains the
        /// current. The result is 0 when neither stage finds a power.
        /// </summary>
        public static int GetDefaultPower(int voltage, double current, MotorEfficiencyClass motorEfficiencyClass)
        {
            // Zero, negative and vanishingly small currents return 0 at once, so neither lookup
            // stage runs for them.
            if (current <= double.Epsilon) return 0;
            // The same selector is used for both stages below, so the first stage and the fallback
            // always search the same voltage and class table.
            var powerCurrentAssociation = GetPowerCurrentPairsFromVoltage(voltage, motorEfficiencyClass);
            // This guards against a null table. An unsupported voltage or class gives an empty
            // sequence instead, which passes this check and ends at 0 through FirstOrDefault and
            // DefaultIfEmpty below.
            if (powerCurrentAssociation == null) return 0;
            // Takes the first row, in table order, whose listed current is at least the input. The
            // tables are written with power ascending, so this is the smallest power that covers
            // the current; reordering the rows would change the result. Example at 400 V, Ie2 with
            // 2.0 A: 750 lists 1.9, which is too small, and 1100 lists 2.7, so power is 1100. An
            // exact match counts, so 8.5 A gives 4000. FirstOrDefault yields 0 when the current is
            // above every row, for example 400 A against the last 400 V row of 385 A.
            var power = powerCurrentAssociation.Where(pair => pair.Current >= current).Select(pair => pair.Power)
                .FirstOrDefault();
            // The first-stage power is rejected when nothing matched or when the current is below
            // the computed minimum for that power. Only the lower bound is checked here; the upper
            // bound is used only in the fallback.
            if (power == 0 || current < GetMinimumCurrent(power, voltage))
            {
                // The fallback ignores the listed currents. It scans every power in the same
                // table, keeps those whose computed minimum-to-maximum window contains the
                // current, and takes the largest. DefaultIfEmpty(0) is needed because Max on an
                // empty int sequence throws InvalidOperationException; with it, no match gives 0.
                // Both bounds are recomputed for every row on each call.
                power = powerCurrentAssociation.Select(x => x.Power)
                    .Where(p => (current >= GetMinimumCurrent(p, voltage)) && (current <= GetMaximumCurrent(p, voltage)))
                    .DefaultIfEmpty(0)
                    .Max();
            }
            // The result is always either 0 or a power that appears in the selected table.
            return power;
        }

        /// <summary>
        /// Returns the distinct listed currents of the selected table as a deferred sequence. An
        /// unsupported voltage or class gives an empty sequence, because the selector does not
        /// return null for any of its shown cases.
        /// </summary>
        public static IEnumerable<double> GetCurrentsFromVoltage(int voltage, MotorEfficiencyClass motorEfficiencyClass)
        {
            // Distinct removes repeated values by double equality. In each shown table a current
            // appears only once and currents rise with power, so it removes nothing for them.
            return GetPowerCurrentPairsFromVoltage(voltage, motorEfficiencyClass).Select(pair => pair.Current)
                .Distinct();
        }

        /// <summary>
        /// Returns the distinct powers of the selected table; the result is empty for an
        /// unsupported voltage or class.
        /// </summary>
        public static IEnumerable<int> GetPowersFromVoltage(int voltage, MotorEfficiencyClass motorEfficiencyClass)
        {
            // Each shown table lists a power once, so the result follows the rows: 31 values from
            // 40 to 250000 for 400 V and 500 V, and 30 values from 60 to 250000 for 690 V.
            return GetPowerCurrentPairsFromVoltage(voltage, motorEfficiencyClass).Select(pair => pair.Power).Distinct();
        }

        /// <summary>
        /// The central lookup behind every query method above. Adding a voltage means adding a case
        /// here, a helper that switches on the class, and its tables.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> GetPowerCurrentPairsFromVoltage(int voltage,
            MotorEfficiencyClass motorEfficiencyClass)
        {
            // The case labels are the literals 400, 500 and 690, the same values as the constants
            // in Voltages, but they are written separately. Any other voltage, including 0,
            // returns an empty sequence and never null.
            return voltage switch
            {
                400 => GetPairsFor400V(motorEfficiencyClass),
                500 => GetPairsFor500V(motorEfficiencyClass),
                690 => GetPairsFor690V(motorEfficiencyClass),
                _ => Enumerable.Empty<PowerCurrentPair>()
            };
        }

        /// <summary>
        /// Chooses one of the three 690 V tables. Ie1 and any other class fall to the empty
        /// sequence, so a 690 V query for them finds nothing.
        /// </summary>
        private static IEnumerable<PowerCurrentPair> GetPairsFor690V(MotorEfficiencyClass motorEfficiencyClass)
        {
            // The Ie3 and Ie4 branches return two separate tables whose rows are identical.
            return motorEfficiencyClass switch
            {
                MotorEfficiencyClass.Ie2 => CurrentPowerAssociation690VIE2,
                MotorEfficiencyClass.Ie3 => CurrentPowerAssociation690VIE3,
                MotorEfficiencyClass.Ie4 => CurrentPowerAssociation690VIE4,
                _ => Enumerable.Empty<PowerCurrentPair>()
            };
        }

        /// <summary>
        /// Chooses one of the three 500 V tables. Ie1 and any other class return an empty sequence.
        /// </summary>
        private static IEnumerable<PowerCurrentPair> GetPairsFor500V(MotorEfficiencyClass motorEfficiencyClass)
        {
            // The Ie3 and Ie4 tables chosen here hold the same rows, so a change to one must be
            // repeated in the other if they are to stay equal.
            return motorEfficiencyClass switch
            {
                MotorEfficiencyClass.Ie2 => CurrentPowerAssociation500VIE2,
                MotorEfficiencyClass.Ie3 => CurrentPowerAssociation500VIE3,
                MotorEfficiencyClass.Ie4 => CurrentPowerAssociation500VIE4,
                _ => Enumerable.Empty<PowerCurrentPair>()
            };
        }

        /// <summary>
        /// Chooses one of the three 400 V tables. Ie1 and any other class return an empty sequence.
        /// </summary>
        private static IEnumerable<PowerCurrentPair> GetPairsFor400V(MotorEfficiencyClass motorEfficiencyClass)
        {
            // As with the other voltages, the Ie3 and Ie4 tables chosen here hold identical
            // values.
            return motorEfficiencyClass switch
            {
                MotorEfficiencyClass.Ie2 => CurrentPowerAssociation400VIE2,
                MotorEfficiencyClass.Ie3 => CurrentPowerAssociation400VIE3,
                MotorEfficiencyClass.Ie4 => CurrentPowerAssociation400VIE4,
                _ => Enumerable.Empty<PowerCurrentPair>()
            };
        }

        /// <summary>
        /// Lower end of the accepted outside ambient air temperature range. Together with the
        /// maximum below it gives the range 10 to 60; the unit is not stated here.
        /// </summary>
        public static readonly int MinimumAmbientAirTemperatureOutside = 10;

        /// <summary>
        /// Upper end of the outside ambient air temperature range that starts at
        /// MinimumAmbientAirTemperatureOutside.
        /// </summary>
        public static readonly int MaximumAmbientAirTemperatureOutside = 60;

        /// <summary>
        /// A fixed list of four cross-section options in ascending order. The getter returns the
        /// same instance every time, and ReadOnlyCollection stops callers from changing it through
        /// the list interface.
        /// </summary>
        public static IReadOnlyList<double> MinimumCrossSectionOptions { get; } =
            new ReadOnlyCollection<double>(new[] { 1.5, 2.5, 4, 6 });

        /// <summary>
        /// Altitude limit for the standard case. The Et200SP and SoftStarter fields below allow
        /// 4000 and 5000.
        /// </summary>
        public static readonly int MaximumInstallationAltitudeStandard = 2000;

        /// <summary>
        /// Higher altitude limit that applies to the Et200SP case instead of
        /// MaximumInstallationAltitudeStandard.
        /// </summary>
        public static readonly int MaximumInstallationAltitudeEt200SP = 4000; // [m]

        /// <summary>
        /// The highest of the three altitude limits, for the SoftStarter case.
        /// </summary>
        public static readonly int MaximumInstallationAltitudeSoftStarter = 5000; // [m]

        /// <summary>
        /// Lower bound of the cable length range that ends at MaximumCableLength; the unit is not
        /// stated here.
        /// </summary>
        public static readonly int MinimumCableLength = 4;

        /// <summary>
        /// Upper bound of the cable length range; it is a readonly field, so it can be read but not
        /// reassigned at run time.
        /// </summary>
        public static readonly int MaximumCableLength = 65535;

        /// <summary>
        /// Names the three voltages for which GetPowerCurrentPairsFromVoltage has tables.
        /// </summary>
        public static class Voltages
        {
            /// <summary>
            /// These are const, so their values are copied into calling assemblies at compile time.
            /// A change only takes effect in callers after they are rebuilt.
            /// </summary>
            public const int Voltage400V = 400;
            public const int Voltage500V = 500;
            public const int Voltage690V = 690;

            /// <summary>
            /// Lists the voltages in the order 400, 500, 690, wrapped read-only so the shared list
            /// cannot be changed.
            /// </summary>
            public static readonly IReadOnlyList<int> SupportedVoltages =
                new ReadOnlyCollection<int>(new[] { Voltage400V, Voltage500V, Voltage690V });
        }

        /// <summary>
        /// The two supported supply frequencies. Nothing in this class reads them; the
        /// power/current tables do not depend on frequency.
        /// </summary>
        public static class Frequencies
        {
            /// <summary>
            /// Const like the voltages, so a changed value only takes effect in callers after they
            /// are rebuilt.
            /// </summary>
            public const int Frequency50Hz = 50;
            public const int Frequency60Hz = 60;

            /// <summary>
            /// The order is 50 then 60; the collection is read-only and shared between all callers.
            /// </summary>
            public static readonly IReadOnlyList<int> SupportedFrequencies =
                new ReadOnlyCollection<int>(new[] { Frequency50Hz, Frequency60Hz });
        }

        /// <summary>
        /// Cos phi range and default. Maximum is used in GetMinimumCurrent and Minimum in
        /// GetMaximumCurrent.
        /// </summary>
        public static class CosPhi
        {
            /// <summary>
            /// Default lies inside the range from Minimum to Maximum and is used by neither current
            /// bound.
            /// </summary>
            public static readonly double Default = 0.9;
            public static readonly double Minimum = 0.5;
            public static readonly double Maximum = 1.0;
        }

        /// <summary>
        /// Efficiency range and per-class defaults. Minimum and Maximum mirror the CosPhi range,
        /// and together they produce the factor of four between the two current bounds.
        /// </summary>
        public static class EfficiencyFactor
        {
            /// <summary>
            /// Returns 0.7 for Ie1 and Ie2, 0.9 for Ie3, and 0 for Ie4 and any other value. A
            /// caller that divides by this default must handle the 0 case.
            /// </summary>
            public static double GetDefault(MotorEfficiencyClass iecEfficiencyClass)
            {
                return iecEfficiencyClass switch
                {
                    MotorEfficiencyClass.Ie1 or MotorEfficiencyClass.Ie2 => 0.7,
                    MotorEfficiencyClass.Ie3 => 0.9,
                    _ => 0
                };
            }

            /// <summary>
            /// GetMaximumCurrent multiplies this Minimum by CosPhi.Minimum, so lowering either
            /// value widens the accepted current window in GetDefaultPower.
            /// </summary>
            public static readonly double Minimum = 0.5;
            public static readonly double Maximum = 1.0;
        }

        /// <summary>
        /// Maps each power step to the next larger one, for example 40 to 60 and 1100 to 1500. The
        /// last key, 355000, maps to itself, so repeated stepping stops there. The chain runs past
        /// the largest table power, 250000, to 315000 and 355000. Keys are doubles, so an int power
        /// converts implicitly on lookup. The indexer throws KeyNotFoundException for a value that
        /// is not a listed step, such as 1000, so use TryGetValue when the input may fall between
        /// steps.
        /// </summary>
        public static IDictionary<double, double> PowerToNextPower { get; } = new Dictionary<double, double>
        {
            {40, 60},
            {60, 90},
            {90, 120},
            {120, 180},
            {180, 250},
            {250, 370},
            {370, 550},
            {550, 750},
            {750, 1100},
            {1100, 1500},
            {1500, 2200},
            {2200, 3000},
            {3000, 4000},
            {4000, 5500},
            {5500, 7500},
            {7500, 11000},
            {11000, 15000},
            {15000, 18500},
            {18500, 22000},
            {22000, 30000},
            {30000, 37000},
            {37000, 45000},
            {45000, 55000},
            {55000, 75000},
            {75000, 90000},
            {90000, 110000},
            {110000, 132000},
            {132000, 160000},
            {160000, 200000},
            {200000, 250000},
            {250000, 315000},
            {315000, 355000},
            {355000, 355000}
        };

        #region Default Associations

        /// <summary>
        /// Table for 400 V, Ie2: 31 rows from 40 to 250000, each giving a power, its current and a
        /// protection kind, with currents rising with power and every row FusedAndFuseless.
        /// GetDefaultPower depends on this ascending order, so keep new rows sorted by power.
        /// </summary>
        public static IReadOnlyList<PowerCurrentPair> CurrentPowerAssociation400VIE2 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(40, 0.14, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(60, 0.19, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.3, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.6, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.85, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 1.10, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 1.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 2.7, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 3.6, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 6.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 8.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 11.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 15.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 28, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 35, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 41, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 55, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 61, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 80, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 90, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 131, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 150, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 190, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(132000, 225, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(160000, 280, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(200000, 316, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250000, 385, PowerCurrentPairProtection.FusedAndFuseless)
                                                     });

        /// <summary>
        /// Table for 400 V, Ie3, with the same power steps as Ie2 but some lower currents. For
        /// example, 5500 lists 10 instead of 11.5, 7500 lists 13 instead of 15.5, and 75000 lists
        /// 129 instead of 131.
        /// </summary>
        public static IReadOnlyList<PowerCurrentPair> CurrentPowerAssociation400VIE3 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(40, 0.14, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(60, 0.18, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.28, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.55, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 1.0, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 1.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 2.7, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 3.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 6.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 8.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 10, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 13, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 18, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 27, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 41, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 54, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 61, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 80, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 90, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 129, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 150, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 190, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(132000, 225, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(160000, 280, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(200000, 316, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250000, 385, PowerCurrentPairProtection.FusedAndFuseless)
                                                     });

        /// <summary>
        /// Table for 400 V, Ie4. Its rows match the Ie3 table value for value, but it is a separate
        /// instance, so editing one does not change the other.
        /// </summary>
        public static IReadOnlyList<PowerCurrentPair> CurrentPowerAssociation400VIE4 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(40, 0.14, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(60, 0.18, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.28, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.55, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 1.0, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 1.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 2.7, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 3.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 6.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 8.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 10, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 13, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 18, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 27, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 41, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 54, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 61, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 80, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 90, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 129, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 150, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 190, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(132000, 225, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(160000, 280, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(200000, 316, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250000, 385, PowerCurrentPairProtection.FusedAndFuseless)
                                                     });

        /// <summary>
        /// Table for 500 V, Ie2: 31 rows from 40 to 250000, all FusedAndFuseless. It is declared as
        /// IEnumerable, unlike the IReadOnlyList 400 V tables. It still fits the IEnumerable the
        /// selector returns, but a caller that needs indexing has to cast or materialise it.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> CurrentPowerAssociation500VIE2 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(40, 0.11, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(60, 0.16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.24, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.48, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.68, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 0.88, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 1.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 2.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 2.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 3.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 5.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 6.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 9.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 11.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 17.6, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 20, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 27, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 33, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 44, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 52, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 64, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 78, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 106, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 128, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 156, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(132000, 184, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(160000, 224, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(200000, 280, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250000, 316, PowerCurrentPairProtection.FusedAndFuseless)
                                                     });
        
        /// <summary>
        /// Table for 500 V, Ie3. Some currents are well below the Ie2 values: 18500 lists 23
        /// against 27, and 132000 lists 161 against 184. The first stage of GetDefaultPower uses
        /// these listed values directly as its thresholds.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> CurrentPowerAssociation500VIE3 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(40, 0.11, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(60, 0.16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.45, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.68, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 0.88, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 1.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 2.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 2.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 3.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 5.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 6.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 9.0, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 10, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 23, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 42, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 52, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 62, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 78, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 106, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 128, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 156, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(132000, 161, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(160000, 224, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(200000, 280, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250000, 316, PowerCurrentPairProtection.FusedAndFuseless)
                                                     });

        /// <summary>
        /// Table for 500 V, Ie4, with the same rows as the 500 V Ie3 table. It is declared as
        /// IEnumerable like the other 500 V tables.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> CurrentPowerAssociation500VIE4 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(40, 0.11, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(60, 0.16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.45, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.68, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 0.88, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 1.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 2.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 2.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 3.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 5.2, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 6.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 9.0, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 10, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 23, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 32, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 42, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 52, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 62, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 78, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 106, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 128, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 156, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(132000, 161, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(160000, 224, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(200000, 280, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250000, 316, PowerCurrentPairProtection.FusedAndFuseless)
                                                     });

        /// <summary>
        /// Table for 690 V, Ie2: 30 rows starting at 60, with no 40 row. Rows from 110000 upward
        /// are marked Fused and the rows below FusedAndFuseless. No method in this class filters on
        /// the protection kind, so all rows take part in every query.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> CurrentPowerAssociation690VIE2 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(60, 0.12, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.17, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.23, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.35, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.49, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 0.64, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 0.87, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 1.6, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 2.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 2.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 3.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 4.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 6.7, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 8.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 12.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 17, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 21, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 24, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(30000, 29, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 36, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 47, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 56, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 75, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 93, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 107, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(132000, 131, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(160000, 156, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(200000, 200, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(250000, 250, PowerCurrentPairProtection.Fused)
                                                     });
        
        /// <summary>
        /// Table for 690 V, Ie3, with the same 60 to 250000 steps and the same switch to Fused at
        /// 110000 as Ie2. Several currents are lower than in Ie2; for example, 22000 lists 22 here
        /// against 24, and 75000 lists 65 against 75.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> CurrentPowerAssociation690VIE3 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(60, 0.12, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.17, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.35, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.45, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 0.64, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 0.87, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 1.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 2.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 2.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 3.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 4.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 6.7, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 8.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 12, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 18, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 22, PowerCurrentPairProtection.FusedAndFuseless),
                                                            new PowerCurrentPair(30000, 28, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 35, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 44, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 54, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 65, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 88, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 107, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(132000, 131, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(160000, 156, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(200000, 200, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(250000, 250, PowerCurrentPairProtection.Fused)
                                                     });
        
        /// <summary>
        /// Table for 690 V, Ie4. Its rows, including the Fused rows from 110000 upward, are
        /// identical to the 690 V Ie3 table.
        /// </summary>
        public static IEnumerable<PowerCurrentPair> CurrentPowerAssociation690VIE4 { get; } =
            new ReadOnlyCollection<PowerCurrentPair>(new[]
                                                     {
                                                         new PowerCurrentPair(60, 0.12, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90, 0.17, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(120, 0.22, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(180, 0.35, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(250, 0.45, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(370, 0.64, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(550, 0.87, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(750, 1.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1100, 1.4, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(1500, 2.1, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(2200, 2.8, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(3000, 3.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(4000, 4.5, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(5500, 6.7, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(7500, 8.9, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(11000, 12, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(15000, 16, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(18500, 18, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(22000, 22, PowerCurrentPairProtection.FusedAndFuseless),
                                                            new PowerCurrentPair(30000, 28, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(37000, 35, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(45000, 44, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(55000, 54, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(75000, 65, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(90000, 88, PowerCurrentPairProtection.FusedAndFuseless),
                                                         new PowerCurrentPair(110000, 107, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(132000, 131, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(160000, 156, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(200000, 200, PowerCurrentPairProtection.Fused),
                                                         new PowerCurrentPair(250000, 250, PowerCurrentPairProtection.Fused)
                                                     });

        #endregion
    }
}

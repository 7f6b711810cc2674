/*
 * Converts between standard supply-system enum members and their voltage, phase count and
 * frequency, and sorts members into voltage bands. Three switch tables give voltage, frequency and
 * phases; the display string is built from them, and the two parsing overloads rebuild a member
 * name from those same numbers and look it up with Enum.Parse. DC members are marked by phases 0
 * and frequency 0, which is the test the integer overload uses to pick the DC name pattern. The
 * text parser accepts the format the display string produces once spaces are removed, so "3 AC,
 * 400V, 50Hz" and "DC, 24V" both convert back to their members. Fixed lists name the members
 * suitable for particular device groups, and the band checks classify a member by its voltage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension methods for StandardSupplySystemEnum.
    /// </summary>
    public static class StandardSupplySystemExtensions
    {
        /// <summary>
        /// Returns the voltage of a common supply system in volts (for extra low voltage as well).
        /// </summary>
        /// <returns>Voltage in volts</returns>
        /// <exception cref="ArgumentException">Is thrown if the given supply system is undefined</exception>
        public static int GetVoltageFromStandardSupplySystemEnum(this StandardSupplySystem stdSupplySystem)
        {
            // Members with the same voltage share an arm whatever their phases or frequency, so
            // 230V_1AC_50Hz and 230V_3AC_50Hz both give 230. UNKNOWN and any value not listed
            // reach the throwing arm, so callers must rule out UNKNOWN first, as the string
            // builder and the numeric voltage check do.
            return stdSupplySystem switch
            {
                StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz or StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz => 230,
                StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz or StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz => 240,
                StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz => 380,
                StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz => 400,
                StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz => 415,
                StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz => 440,
                StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz => 460,
                StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz => 480,
                StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz => 500,
                StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz => 600,
                StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz => 690,
                StandardSupplySystem.StdSupplySystem__24V_DC => 24,
                StandardSupplySystem.StdSupplySystem__48V_DC => 48,
                _ => throw new ArgumentException("Cannot get a voltage from an UNDEFINED standard supply system!"),
            };
        }

        /// <summary>
        /// Returns the frequency of a common supply system in hertz (for extra low voltage as well).
        /// </summary>
        /// <returns>Frequency in hertz</returns>
        /// <exception cref="ArgumentException">Is thrown if the given supply system is undefined</exception>
        public static int GetFrequencyFromStandardSupplySystemEnum(this StandardSupplySystem stdSupplySystem)
        {
            // DC members return 0 here instead of throwing, and the phase table also returns 0 for
            // them; the pair 0/0 is exactly what IsExtraLowVoltage(int, int) looks for when a
            // member is rebuilt from numbers.
            return stdSupplySystem switch
            {
                StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz or StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz or
                StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz or
                StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz or
                StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz => 50,
                StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz or StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz => 60,
                StandardSupplySystem.StdSupplySystem__24V_DC or StandardSupplySystem.StdSupplySystem__48V_DC => 0,
                _ => throw new ArgumentException("Cannot get a frequency from an UNDEFINED standard supply system!"),
            };
        }

        /// <summary>
        /// Returns the count of phases (or AC=1, DC=0) of a common supply system.
        /// </summary>
        /// <returns>Count of phases</returns>
        /// <exception cref="ArgumentException">Is thrown if the given supply system is undefined</exception>
        public static int GetPhasesFromStandardSupplySystemEnum(this StandardSupplySystem stdSupplySystem)
        {
            // Single-phase covers only the 230V 50Hz and 240V 60Hz members; every other AC member
            // is three-phase, and DC gives 0 so that it pairs with frequency 0 as described above.
            return stdSupplySystem switch
            {
                StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz or StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz => 1,
                StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz or
                StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz or
                StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz or
                StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz or
                StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz => 3,
                StandardSupplySystem.StdSupplySystem__24V_DC or StandardSupplySystem.StdSupplySystem__48V_DC => 0,
                _ => throw new ArgumentException("Cannot get a phases from an UNDEFINED standard supply system!"),
            };
        }

        /// <summary>
        /// Returns a string that represents the supply system (e. g. "3 AC, 230V, 50Hz" or "DC, 24V").
        /// </summary>
        /// <returns>Representing string</returns>
        /// <exception cref="ArgumentException">Is thrown if the given supply system is undefined</exception>
        public static string GetStandardSupplySystemString(this StandardSupplySystem stdSupplySystem) => IsExtraLowVoltage(stdSupplySystem)
            ? $"DC, {GetVoltageFromStandardSupplySystemEnum(stdSupplySystem)}V"
            : $"{GetPhasesFromStandardSupplySystemEnum(stdSupplySystem)} AC, {GetVoltageFromStandardSupplySystemEnum(stdSupplySystem)}V, {GetFrequencyFromStandardSupplySystemEnum(stdSupplySystem)}Hz";

        /// <summary>
        /// Returns the StandardSupplySystemEnum representation of the given values.
        /// </summary>
        /// <returns>Returns StandardSupplySystemEnum representation of the given values</returns>
        public static StandardSupplySystem GetStandardSupplySystemEnumFromValues(int voltage, int phases, int frequency)
        {
            // Only phases 0 together with frequency 0 selects the DC name; any other pair,
            // including 0 phases at 50Hz, goes to the AC pattern and is looked up under that name.
            if (IsExtraLowVoltage(phases, frequency))
            {
                // For voltage 24 this builds "StdSupplySystem__24V_DC"; the phase and frequency
                // arguments do not appear in the DC name.
                var name = $"StdSupplySystem__{voltage}V_DC";
                // Enum.Parse throws ArgumentException when no member has the built name, so a
                // voltage such as 12 throws and does not return UNKNOWN.
                return (StandardSupplySystem)Enum.Parse(typeof(StandardSupplySystem), name);
            }
            else
            {
                // The name is built from the same parts that appear in the member names, for
                // example voltage 400, phases 3, frequency 60 gives
                // "StdSupplySystem__400V_3AC_60Hz".
                var name = $"StdSupplySystem__{voltage}V_{phases}AC_{frequency}Hz";
                // A combination with no member, for example 230V at 60Hz, makes Enum.Parse throw
                // ArgumentException.
                return (StandardSupplySystem)Enum.Parse(typeof(StandardSupplySystem), name);
            }
        }

        /// <summary>
        /// Determines if the given values represents an extra low voltage.
        /// </summary>
        /// <param name="phases">Count of phases</param>
        /// <param name="frequency">Current frequency</param>
        public static bool IsExtraLowVoltage(int phases, int frequency)
        {
            // Both values must be zero; a DC voltage is recognised only by this pair and never by
            // the voltage itself.
            if (phases == 0 && frequency == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return the StandardSupplySystemEnum representation of a given string.
        /// </summary>
        /// <param name="supplySystem">String that should be parsed</param>
        /// <returns>StandardSupplySystemEnum parsed from the string</returns>
        /// <exception cref="ArgumentException"></exception>
        public static StandardSupplySystem GetStandardSupplySystemEnumFromValues(string supplySystem)
        {
            // Expected string contains e.g. "3AC,230V,50Hz" or "DC,24V"
            if (supplySystem.StartsWith("DC,"))
            {
                // Spaces are removed before splitting, so "DC, 24V" and "DC,24V" both give the two
                // tokens "DC" and "24V"; an underscore also counts as a separator, and empty
                // tokens from doubled separators are dropped.
                var valueStrings = supplySystem.Replace(" ", "").Split([",", "_"], StringSplitOptions.RemoveEmptyEntries);
                // The length check only counts tokens; a second token without a V still gets past
                // it and fails later in int.Parse.
                if (valueStrings.Length != 2)
                {
                    // A DC string with an extra part, such as "DC,24V,0Hz", has three tokens and
                    // is rejected here.
                    throw new ArgumentException("Supply system string must contain 2 values separated by a comma!");
                }

                // Phases and frequency are fixed at 0 so that the integer overload takes its DC
                // branch.
                int phases = 0; // == DC
                // The voltage token is found by its V, so "24V" gives 24; the "DC" token has no V
                // and is skipped. If no token has a V, the empty string makes int.Parse throw
                // FormatException.
                int voltage = int.Parse(valueStrings.FirstOrDefault(x => x.Contains('V'))?.Replace("V", "")?.Trim() ?? string.Empty);
                // Together with phases 0 this pair is what routes the call to the DC name pattern.
                int frequency = 0; // == DC

                // Calls the integer overload, so a voltage with no DC member, such as 12, ends in
                // the ArgumentException from Enum.Parse.
                return GetStandardSupplySystemEnumFromValues(voltage, phases, frequency);
            }
            else
            {
                // Any string not starting with "DC," lands here, including a DC string written
                // with a space before the comma, which then fails the count of three.
                var valueStrings = supplySystem.Replace(" ", "").Split([",", "_"], StringSplitOptions.RemoveEmptyEntries);
                // Exactly three tokens are required, so "3AC,400V" or a string with a fourth part
                // throws before any number is parsed.
                if (valueStrings.Length != 3)
                {
                    // The message names only the count; a badly formed token is caught by
                    // int.Parse or Enum.Parse further down.
                    throw new ArgumentException("Supply system string must contain 3 values separated by a comma!");
                }

                // Each value is found by its unit text and not by its position, so "50Hz,3AC,400V"
                // parses the same as "3AC,400V,50Hz"; "3AC" gives phases 3.
                int phases = int.Parse(valueStrings.FirstOrDefault(x => x.Contains("AC"))?.Replace("AC", "")?.Trim() ?? string.Empty);
                // Only the voltage token has a V in it, because the phase token ends in AC and the
                // frequency token in Hz, so this finds "400V" and yields 400.
                int voltage = int.Parse(valueStrings.FirstOrDefault(x => x.Contains('V'))?.Replace("V", "")?.Trim() ?? string.Empty);
                // "50Hz" becomes 50; if no token holds "Hz", the empty string makes int.Parse
                // throw FormatException.
                int frequency = int.Parse(valueStrings.FirstOrDefault(x => x.Contains("Hz"))?.Replace("Hz", "")?.Trim() ?? string.Empty);
                // The three parsed numbers are turned back into a member name, so "3AC,400V,60Hz"
                // returns the 400V_3AC_60Hz member, while an unlisted combination throws
                // ArgumentException from Enum.Parse.
                return GetStandardSupplySystemEnumFromValues(voltage, phases, frequency);
            }
        }

        /// <summary>
        /// Gets all suitable supply systems for S210.
        /// </summary>
        public static IEnumerable<StandardSupplySystem> GetSuitableStandardSupplySystemsForS210()
            =>
                [
                StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz
                ];

        /// <summary>
        /// Gets suitable supply systems for low voltage motors and GVs.
        /// </summary>
        public static IEnumerable<StandardSupplySystem> GetSuitableStandardSupplySystemsForLowVoltage()
            =>
                [
                StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz,
                StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz,
                StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz,
                StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz,
                StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz
                ];

        /// <summary>
        /// Gets suitable supply systems for extra low voltage motors and GVs.
        /// </summary>
        public static IEnumerable<StandardSupplySystem> GetSuitableStandardSupplySystemsForExtraLowVoltage()
            =>
                [
                  StandardSupplySystem.StdSupplySystem__24V_DC,
                  StandardSupplySystem.StdSupplySystem__48V_DC
                ];

        /// <summary>
        /// Determines if the supply system voltage is less than 380V.
        /// </summary>
        public static bool IsBelow_380V(this StandardSupplySystem system) => system is StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz or StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz
            or StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz or StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz;

        /// <summary>
        /// Determines if the supply system voltage is between 380V and 480V.
        /// </summary>
        public static bool IsBetween_380V_480V(this StandardSupplySystem system)
        {
            // The band runs from 380 to 480 inclusive: 380, 400, 415 and 480 at 50Hz and 380, 400,
            // 440, 460 and 480 at 60Hz. The 500V 50Hz member falls into IsAbove_480V, and DC,
            // UNKNOWN and the 230V and 240V members give false without throwing.
            return system switch
            {
                StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz => true,
                StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz => true,
                _ => false,
            };
        }

        /// <summary>
        /// Determines if the supply system voltage is more than 480V (regarding US system).
        /// </summary>
        public static bool IsAbove_480V(this StandardSupplySystem system) => system is StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz or StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz
            or StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz or StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz;

        /// <summary>
        /// Determines if the supply system voltage belongs to the extra low voltage.
        /// </summary>
        public static bool IsExtraLowVoltage(this StandardSupplySystem system)
        {
            // Each listed member has its own arm, so a member missing from this table reaches the
            // throwing arm instead of defaulting to false. UNKNOWN gives false, which the numeric
            // check relies on to skip it before the voltage table would throw.
            return system switch
            {
                StandardSupplySystem.UNKNOWN => false,
                StandardSupplySystem.StdSupplySystem__24V_DC => true,
                StandardSupplySystem.StdSupplySystem__48V_DC => true,
                StandardSupplySystem.StdSupplySystem__230V_1AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__230V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__380V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__415V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__480V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__500V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__690V_3AC_50Hz => false,
                StandardSupplySystem.StdSupplySystem__240V_1AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__240V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__380V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__400V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__440V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__460V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__480V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__600V_3AC_60Hz => false,
                StandardSupplySystem.StdSupplySystem__690V_3AC_60Hz => false,
                _ => throw new InvalidEnumArgumentException(
                    "unknown supply system " + system),
            };
        }

        /// <summary>
        /// Determines if the supply system voltage is belongs to the low voltage (regarding EU system).
        /// </summary>
        public static bool IsLowVoltage(this StandardSupplySystem system)
        {
            // Without this check UNKNOWN would count as low voltage, because IsExtraLowVoltage
            // returns false for it.
            if (system == StandardSupplySystem.UNKNOWN)
            {
                // UNKNOWN is neither low nor extra low voltage: this returns false, and
                // IsExtraLowVoltage also gives false for it.
                return false;
            }

            // Every other member that is not extra low voltage counts as low voltage, including
            // the 600V and 690V members.
            return !system.IsExtraLowVoltage();
        }

        /// <summary>
        /// Determines if the supply system voltage is belongs to the extra low voltage.
        /// </summary>
        public static bool IsExtraLowVoltage(double supplyVoltage)
        {
            // The limit starts at 0 and grows to the highest voltage among the extra-low-voltage
            // members, so no fixed threshold is written here.
            var supplyVoltageLimit = 0d;
            // Enum.GetValues yields every defined member, including UNKNOWN, so each one must be
            // handled by IsExtraLowVoltage without throwing for the loop to finish.
            foreach (StandardSupplySystem enumValue in Enum.GetValues(typeof(StandardSupplySystem)))
            {
                // The extra-low-voltage test comes first so that && skips the voltage lookup for
                // members it rejects; for UNKNOWN the lookup would throw. With the 24V and 48V DC
                // members the limit ends at 48.
                if (enumValue.IsExtraLowVoltage() && Double.IsGreater(GetVoltageFromStandardSupplySystemEnum(enumValue), supplyVoltageLimit))
                {
                    // The voltage is looked up again instead of reusing the value from the
                    // comparison; the result is the same.
                    supplyVoltageLimit = GetVoltageFromStandardSupplySystemEnum(enumValue);
                }
            }

            // The supplied voltage counts as extra low when it is not above the limit; with a
            // limit of 48, an input of 48 returns true and 50 returns false, using the comparison
            // helpers' lower-or-equal test.
            return Double.IsLowerOrEqual(supplyVoltage, supplyVoltageLimit);
        }
    }
}

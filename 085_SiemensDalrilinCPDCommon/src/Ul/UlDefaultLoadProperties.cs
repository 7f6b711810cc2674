/*
 * Holds fixed tables of load ratings for three nominal voltages and looks up one row by power and
 * voltage. Each row pairs a power rating with its voltage, a full-load current, an efficiency and
 * a flag. GetLoadProperty picks a table by exact voltage and scans it for a row whose power
 * matches within a tolerance. It returns null when the voltage has no table or no row matches. The
 * tables are built once as static read-only collections shared by all callers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CPD.Common.Ul
{
    /// <summary>
    /// Static lookup holder: the tables are created on first use of the class, and callers can read
    /// but not add, remove or replace rows.
    /// </summary>
    public static class UlDefaultLoadProperties
    {
        /// <summary>
        /// 21 rows in ascending power from 0.5 to 200; only the two smallest ratings (0.5 and 0.75)
        /// have the flag set to false.
        /// </summary>
        public static IReadOnlyList<UlLoadProperty> UlLoadProperties240V { get; } = new ReadOnlyCollection<UlLoadProperty>(new[]
        {
            new UlLoadProperty(0.5, 240, 1.84, 78.5, false),
            new UlLoadProperty(0.75, 240, 2.3, 81.5, false),
            new UlLoadProperty(1, 240, 2.8, 82.5, true),
            new UlLoadProperty(1.5, 240, 3.8, 87.5, true),
            new UlLoadProperty(2, 240, 5, 85.5, true),
            new UlLoadProperty(3, 240, 7.6, 86.5, true),
            new UlLoadProperty(5, 240, 12, 88.5, true),
            new UlLoadProperty(7.5, 240, 17, 91.7, true),
            new UlLoadProperty(10, 240, 23, 90.2, true),
            new UlLoadProperty(15, 240, 34, 92.4, true),
            new UlLoadProperty(20, 240, 45, 91, true),
            new UlLoadProperty(25, 240, 58, 91.7, true),
            new UlLoadProperty(30, 240, 68, 91.7, true),
            new UlLoadProperty(40, 240, 90, 93.6, true),
            new UlLoadProperty(50, 240, 110, 93.6, true),
            new UlLoadProperty(60, 240, 136, 93.6, true),
            new UlLoadProperty(75, 240, 172, 94.1, true),
            new UlLoadProperty(100, 240, 216, 94.1, true),
            new UlLoadProperty(125, 240, 276, 95.0, true),
            new UlLoadProperty(150, 240, 328, 95.0, true),
            new UlLoadProperty(200, 240, 432, 95.4, true)
        });

        /// <summary>
        /// 25 rows up to power 400; currents are about half the 240 V values at the same power,
        /// e.g. 1.4 versus 2.8 at power 1 and 216 versus 432 at power 200.
        /// </summary>
        public static IReadOnlyList<UlLoadProperty> UlLoadProperties480V { get; } = new ReadOnlyCollection<UlLoadProperty>(new[]
        {
            new UlLoadProperty(0.5, 480, 0.92, 78.5, false),
            new UlLoadProperty(0.75, 480, 1.16, 81.5, false),
            new UlLoadProperty(1, 480, 1.4, 82.5, true),
            new UlLoadProperty(1.5, 480, 1.9, 87.5, true),
            new UlLoadProperty(2, 480, 2.5, 85.5, true),
            new UlLoadProperty(3, 480, 3.8, 86.5, true),
            new UlLoadProperty(5, 480, 6, 88.5, true),
            new UlLoadProperty(7.5, 480, 8.5, 91.7, true),
            new UlLoadProperty(10, 480, 11.5, 90.2, true),
            new UlLoadProperty(15, 480, 17, 92.4, true),
            new UlLoadProperty(20, 480, 22.5, 91, true),
            new UlLoadProperty(25, 480, 29, 91.7, true),
            new UlLoadProperty(30, 480, 34, 91.7, true),
            new UlLoadProperty(40, 480, 45, 93.6, true),
            new UlLoadProperty(50, 480, 55, 93.6, true),
            new UlLoadProperty(60, 480, 68, 93.6, true),
            new UlLoadProperty(75, 480, 86, 94.1, true),
            new UlLoadProperty(100, 480, 108, 94.1, true),
            new UlLoadProperty(125, 480, 138, 95.0, true),
            new UlLoadProperty(150, 480, 164, 95.0, true),
            new UlLoadProperty(200, 480, 216, 95.4, true),
            new UlLoadProperty(250, 480, 265, 95.8, true),
            new UlLoadProperty(300, 480, 325, 95.8, true),
            new UlLoadProperty(350, 480, 370, 95.8, true),
            new UlLoadProperty(400, 480, 422, 95.8, true)
        });

        /// <summary>
        /// 27 rows up to power 500; the flag is false for the two smallest and the two largest
        /// ratings (450 and 500), and a few efficiencies differ from the other tables, e.g. 84 at
        /// power 1.5.
        /// </summary>
        public static IReadOnlyList<UlLoadProperty> UlLoadProperties600V { get; } = new ReadOnlyCollection<UlLoadProperty>(new[]
        {
            new UlLoadProperty(0.5, 600, 0.74, 78.5, false),
            new UlLoadProperty(0.75, 600, 0.93, 81.5, false),
            new UlLoadProperty(1, 600, 1.1, 82.5, true),
            new UlLoadProperty(1.5, 600, 1.6, 84, true),
            new UlLoadProperty(2, 600, 2.0, 85.5, true),
            new UlLoadProperty(3, 600, 3.0, 86.5, true),
            new UlLoadProperty(5, 600, 4.8, 88.5, true),
            new UlLoadProperty(7.5, 600, 7.0, 89.5, true),
            new UlLoadProperty(10, 600, 9.2, 90.2, true),
            new UlLoadProperty(15, 600, 14.0, 91, true),
            new UlLoadProperty(20, 600, 18.0, 91, true),
            new UlLoadProperty(25, 600, 23.0, 91.7, true),
            new UlLoadProperty(30, 600, 27.0, 91.7, true),
            new UlLoadProperty(40, 600, 36.0, 93.6, true),
            new UlLoadProperty(50, 600, 44.0, 93.6, true),
            new UlLoadProperty(60, 600, 54.5, 93.6, true),
            new UlLoadProperty(75, 600, 68.8, 94.1, true),
            new UlLoadProperty(100, 600, 87.0, 94.1, true),
            new UlLoadProperty(125, 600, 110.0, 95.0, true),
            new UlLoadProperty(150, 600, 131.0, 95.0, true),
            new UlLoadProperty(200, 600, 173, 95.4, true),
            new UlLoadProperty(250, 600, 212, 95.8, true),
            new UlLoadProperty(300, 600, 260, 95.8, true),
            new UlLoadProperty(350, 600, 296, 95.8, true),
            new UlLoadProperty(400, 600, 338, 95.8, true),
            new UlLoadProperty(450, 600, 379, 95.8, false),
            new UlLoadProperty(500, 600, 421, 95.8, false)
        });

        /// <summary>
        /// Returns the row for an exact table voltage and a listed power, or null; there is no
        /// rounding to the nearest rating, so a power between entries gives no row.
        /// </summary>
        public static UlLoadProperty GetLoadProperty(double power, int voltage)
        {
            UlLoadProperty foundProperty = null;

            IReadOnlyList<UlLoadProperty> properties = null;

            // Voltage must be exactly 240, 480 or 600; any other value, e.g. 400, leaves
            // properties null and the method returns null without scanning.
            switch (voltage)
            {
                case 240:
                    properties = UlDefaultLoadProperties.UlLoadProperties240V;
                    break;
                case 480:
                    properties = UlDefaultLoadProperties.UlLoadProperties480V;
                    break;
                case 600:
                    properties = UlDefaultLoadProperties.UlLoadProperties600V;
                    break;
            }

            if (properties != null)
            {
                // The loop does not stop at a match, so if several rows matched, the last one
                // would be returned; listed powers within a table are at least 0.25 apart, well
                // beyond the 0.01 passed to IsEqual.
                for (int i = 0; i < properties.Count; i++)
                {
                    // Power is compared through the IsEqual helper with 0.01 as its tolerance
                    // argument rather than with ==, e.g. power 7.5 with voltage 480 returns the
                    // row whose Fla is 8.5.
                    if (properties[i].Power.IsEqual(power, 0.01))
                    {
                        foundProperty = properties[i];
                    }
                }
            }

            return foundProperty;
        }
        /// <summary>
        /// Row type whose values are set only through the constructor; the private setters keep
        /// rows unchanged once they are shared through the static tables.
        /// </summary>
        public class UlLoadProperty
        {
            public double Power { get; private set; }
            public int Voltage { get; private set; }
            /// <summary>
            /// Full-load current for this power at this row's voltage, so the same power gives a
            /// different value in each table.
            /// </summary>
            public double Fla { get; private set; }
            /// <summary>
            /// Stored on a scale such as 95.8, not as a fraction like 0.958, so callers must scale
            /// it themselves.
            /// </summary>
            public double Efficiency { get; private set; }
            /// <summary>
            /// Per-row flag with no effect inside this class; it is only stored and exposed.
            /// </summary>
            public bool DerivedFromSimotics { get; private set; }
            public UlLoadProperty(double power, int voltage, double fla, double efficiency, bool derivedFromSimotics)
            {
                Power = power;
                Voltage = voltage;
                Fla = fla;
                Efficiency = efficiency;
                DerivedFromSimotics = derivedFromSimotics;
            }
        }
    }
}

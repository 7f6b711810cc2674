/*
 * Null-tolerant helpers that convert ValueWithUnit to plain numbers or text in a requested unit
 * and build values from numbers. They also format short-circuit currents with a unit and precision
 * chosen by magnitude.
 */
using System;
using System.Globalization;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD
{
    public static class ValueWithUnitExtensions
    {
        /// <summary>
        /// The value in the given unit (the form the serializable models read their stored numbers back with).
        /// </summary>
        public static ValueWithUnit Create(this double value, Unit unit) => ValueWithUnit.Create(value, unit);

        public static ValueWithUnit Create(this int value, Unit unit) => ValueWithUnit.Create(value, unit);

        /// <summary>
        /// Converts to the requested unit before taking the number; null gives 0.
        /// </summary>
        public static int GetInt(this ValueWithUnit value, Unit unit)
        {
            var int32 = 0;
            if(value is not null)
            {
                int32 = value.AsUnit(unit).AsInt();
            }
            return int32;
        }

        public static double GetDouble(this ValueWithUnit value, Unit unit)
        {
            var int32 = 0.0;
            if(value is not null)
            {
                int32 = value.AsUnit(unit).AsDouble();
            }
            return int32;
        }

        public static double GetRoundedDouble(this ValueWithUnit value, Unit unit)
        {
            var roundedDouble = 0.0;
            if(value is not null)
            {
                // Math.Round without a mode rounds halves to even, so 2.5 becomes 2 and 3.5
                // becomes 4.
                roundedDouble = Math.Round(value.AsUnit(unit).AsDouble(), 0);
            }
            return roundedDouble;
        }

        public static string GetRoundString(this ValueWithUnit value, Unit unit, CultureInfo culture, int precision = 0, bool showSymobl = true)
        {
            var roundString = string.Empty;
            if(value is not null)
            {
                // Rounds halves away from zero, unlike GetRoundedDouble, so 2.5 becomes 3; a null
                // input gives an empty string.
                roundString = value.AsUnit(unit).Round(precision, MidpointRounding.AwayFromZero)?.AsString(culture, showSymobl);
            }
            return roundString;
        }

        public static Voltage AsVoltage(this ValueWithUnit value, VoltageType voltageType = VoltageType.Dc)
        {
            // A null value also throws, since its unit reads as null; a voltage in kV is rejected
            // rather than converted.
            if(value?.Unit != Unit.Volt)
            {
                throw new ArgumentException("Voltage value was not of type Unit.Volt");
            }
            return new Voltage(voltageType, value);
        }

        public static string FormatIkCurrent(this ValueWithUnit current, CultureInfo culture)
        {
            if(current is null)
            {
                return string.Empty;
            }

            // At 999.5 A or more the text is in kA with two decimals, because whole amperes would
            // already show 1000; for example, 12340 A gives 12.34 in kA.
            if(current >= 999.5.As(Unit.Ampere))
            {
                return current.GetRoundString(Unit.KiloAmpere, culture, 2);
            }

            // From 0.95 A whole amperes are shown, so 12.6 A gives 13. Below 0.95 A one decimal is
            // kept, so 0.42 A gives 0.4; 0.95 itself would round to 1.0.
            if(current >= 0.95.As(Unit.Ampere))
            {
                return current.GetRoundString(Unit.Ampere, culture, 0);
            }

            return current.GetRoundString(Unit.Ampere, culture, 1);
        }

        public static ValueWithUnit As(this int value, Unit unit)
        {
            return ValueWithUnit.Create((double)value, unit);
        }

        public static ValueWithUnit As(this double value, Unit unit)
        {
            return ValueWithUnit.Create(value, unit);
        }
    }
}

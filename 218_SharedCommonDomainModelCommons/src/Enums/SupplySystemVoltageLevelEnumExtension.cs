using System.ComponentModel;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension methods for SupplySystemVoltageLevelEnum.
    /// </summary>
    public static class SupplySystemVoltageLevelEnumExtension
    {
        /// <summary>
        /// returns the SupplySystemVoltageLevel from the given frequency.
        /// </summary>
        /// <param name="frequency">Current frequency</param>
        /// <returns></returns>
        public static SupplySystemVoltageLevel GetVoltageLevelFromFrequency(int frequency)
        {
            // Only 0 Hz means DC; any other value, including a negative one, is treated as low
            // voltage.
            if (frequency == 0)
            {
                return SupplySystemVoltageLevel.ExtraLowVoltage;
            }

            return SupplySystemVoltageLevel.LowVoltage;
        }

        /// <summary>
        /// Checks if the current <seealso cref="SupplySystemVoltageLevel"/> is extra low voltage.
        /// </summary>
        /// <param name="value">Supply system voltage level</param>
        /// <returns>True if it is extra low voltage</returns>
        public static bool IsExtraLowVoltage(this SupplySystemVoltageLevel value)
        {
            // Values outside the two defined levels throw instead of defaulting to low voltage.
            return value switch
            {
                SupplySystemVoltageLevel.LowVoltage => false,
                SupplySystemVoltageLevel.ExtraLowVoltage => true,
                _ => throw new InvalidEnumArgumentException("unknown enum value " + value),
            };
        }
    }
}

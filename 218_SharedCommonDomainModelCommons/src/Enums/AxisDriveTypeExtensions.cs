using System.ComponentModel.DataAnnotations;
using System.Resources;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension class for the enumeration <see cref="AxisDriveType"/>.
    /// </summary>
    public static class AxisDriveTypeExtensions
    {
        /// <summary>
        /// Determines whether this instance is extra low voltage.
        /// </summary>
        /// <returns><c>true</c> if extra low voltage, <c>false</c> otherwise</returns>
        public static bool IsExtraLowVoltage(this AxisDriveType axisDriveType)
        {
            // Only these two axis types are extra low voltage; every other value, including any
            // new one, falls to false.
            return axisDriveType switch
            {
                AxisDriveType.ExtraLowVoltageExternalAxis => true,
                AxisDriveType.ExtraLowVoltageIntegratedAxis => true,
                _ => false,
            };
        }

        /// <summary>
        /// Determines whether this instance is low voltage.
        /// </summary>
        /// <returns><c>true</c> if low voltage, <c>false</c> otherwise</returns>
        public static bool IsLowVoltage(this AxisDriveType axisDriveType)
        {
            // Defined as the exact complement, so every axis type is either low or extra low
            // voltage, never both or neither.
            return !axisDriveType.IsExtraLowVoltage();
        }
    }
}

/*
 * Holds three calculated axis voltages, in VDC, as a fixed value that can be cloned and compared
 * by value. Every property is required and init-only, so an instance cannot change once it is
 * built, and Clone copies the values into a new object. Equals compares each voltage with the
 * IsEqual helper, and GetHashCode combines the same three values.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public sealed class AxisVoltages : ICloneable<AxisVoltages>, IEquatable<AxisVoltages?>
    {
        /// <summary>
        /// The calculated DC-Link voltage in VDC
        /// </summary>
        public required double CalculatedDcLinkVoltage { get; init; }

        /// <summary>
        /// The calculated fluct voltage in VDC
        /// </summary>
        public required double CalculatedFluctVoltage { get; init; }

        /// <summary>
        /// The calculated fluct dc-link voltage in VDC
        /// </summary>
        public required double? CalculatedFluctDcLinkVoltage { get; init; }

        public AxisVoltages Clone()
        {
            // Every property is required, so this initializer must set each one, and a new
            // required property will not compile here until it is copied as well.
            return new AxisVoltages()
            {
                CalculatedDcLinkVoltage = CalculatedDcLinkVoltage,
                CalculatedFluctVoltage = CalculatedFluctVoltage,
                CalculatedFluctDcLinkVoltage = CalculatedFluctDcLinkVoltage
            };
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as AxisVoltages);
        }

        public bool Equals(AxisVoltages? other)
        {
            // Equals(object) passes null here for any argument that is not an AxisVoltages, so the
            // null check makes those comparisons false. The nullable fluct DC-link value goes
            // through the same helper.
            return other != null
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(CalculatedDcLinkVoltage, other.CalculatedDcLinkVoltage)
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(CalculatedFluctVoltage, other.CalculatedFluctVoltage)
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(CalculatedFluctDcLinkVoltage, other.CalculatedFluctDcLinkVoltage);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CalculatedDcLinkVoltage, CalculatedFluctVoltage, CalculatedFluctDcLinkVoltage);
        }
    }
}

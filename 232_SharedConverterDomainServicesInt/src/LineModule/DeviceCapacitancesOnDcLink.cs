/*
 * Groups the total motor, line and braking module capacitances on a DC link and gives sums over
 * them. The values are set only through the constructor and are read-only afterwards.
 * GetTotalCapacitanceOnDcLink builds on GetTotalCapacitanceOnDcLinkWithoutLineModule, so both
 * totals share the motor-plus-braking part. Clone, Equals and GetHashCode all work on the same
 * three values.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.Converter.DomainServices.Interfaces.LineModule
{
    public sealed class DeviceCapacitancesOnDcLink : ICloneable<DeviceCapacitancesOnDcLink>, IEquatable<DeviceCapacitancesOnDcLink?>
    {
        public double TotalMotorModuleCapacitance { get; }
        public double TotalLineModuleCapacitance { get; }
        public double TotalBrakingModuleCapacitance { get; }

        public DeviceCapacitancesOnDcLink(double totalMotorModuleCapacitance, double totalLineModuleCapacitance, double totalBrakingModuleCapacitance)
        {
            TotalMotorModuleCapacitance = totalMotorModuleCapacitance;
            TotalLineModuleCapacitance = totalLineModuleCapacitance;
            TotalBrakingModuleCapacitance = totalBrakingModuleCapacitance;
        }

        /// <summary>
        /// Calculates the device capacitances on the DC link without taking the <see cref="TotalLineModuleCapacitance"/> into account.
        /// </summary>
        public double GetTotalCapacitanceOnDcLinkWithoutLineModule()
        {
            return TotalMotorModuleCapacitance + TotalBrakingModuleCapacitance;
        }

        /// <summary>
        /// Calculates the device capacitances on the DC link including <see cref="TotalLineModuleCapacitance"/>.
        /// </summary>
        public double GetTotalCapacitanceOnDcLink()
        {
            // Adds the line module to the partial sum, so the same example of 2.0, 1.5 and 0.5
            // gives 4.0. Any change to the partial sum also changes this total.
            return GetTotalCapacitanceOnDcLinkWithoutLineModule() + TotalLineModuleCapacitance;
        }

        public DeviceCapacitancesOnDcLink Clone()
        {
            // The arguments must follow the constructor's order of motor, line, braking. Swapping
            // them would still compile, because all three are double.
            return new DeviceCapacitancesOnDcLink(TotalMotorModuleCapacitance, TotalLineModuleCapacitance, TotalBrakingModuleCapacitance);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as DeviceCapacitancesOnDcLink);
        }

        public bool Equals(DeviceCapacitancesOnDcLink? other)
        {
            // Equals(object) passes null here for any argument that is not this type, so such
            // comparisons return false.
            return other != null
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalMotorModuleCapacitance, other.TotalMotorModuleCapacitance)
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalLineModuleCapacitance, other.TotalLineModuleCapacitance)
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(TotalBrakingModuleCapacitance, other.TotalBrakingModuleCapacitance);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(TotalMotorModuleCapacitance, TotalLineModuleCapacitance, TotalBrakingModuleCapacitance);
        }
    }
}

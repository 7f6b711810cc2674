/*
 * Records which UnitId is chosen for power, torque, speed and additional inertia, and compares
 * instances by those four ids.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    public class ConstantLoadEditorUnits : IEquatable<ConstantLoadEditorUnits>
    {
        public UnitId PowerUnit { get; set; }
        public UnitId TorqueUnit { get; set; }
        public UnitId SpeedUnit { get; set; }
        public UnitId AdditionalInertiaUnit { get; set; }

        public ConstantLoadEditorUnits()
        {
            // The defaults are raw numbers cast to UnitId, so they follow that type's numbering;
            // renumbering UnitId changes which units a new instance starts with.
            PowerUnit = (UnitId)72;
            TorqueUnit = (UnitId)292;
            SpeedUnit = (UnitId)242;
            AdditionalInertiaUnit = (UnitId)300;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ConstantLoadEditorUnits);
        }

        public bool Equals(ConstantLoadEditorUnits? other)
        {
            // Equality and hashing use the same four ids, so instances with matching units behave
            // as the same key.
            return other != null &&
                PowerUnit == other.PowerUnit &&
                TorqueUnit == other.TorqueUnit &&
                SpeedUnit == other.SpeedUnit &&
                AdditionalInertiaUnit == other.AdditionalInertiaUnit;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(PowerUnit, TorqueUnit, SpeedUnit, AdditionalInertiaUnit);
        }
    }
}

/*
 * Stores one byte each for additional inertia, speed, torque and power, all defaulting to 3, and
 * compares instances by those four values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    public class ConstantLoadEditorSignificance : IEquatable<ConstantLoadEditorSignificance>
    {
        public byte AdditionalInertiaSignificance { get; set; }
        public byte SpeedSignificance { get; set; }
        public byte TorqueSignificance { get; set; }
        public byte PowerSignificance { get; set; }

        public ConstantLoadEditorSignificance()
        {
            // All four start at 3, so any two untouched instances are equal and share a hash code.
            AdditionalInertiaSignificance = 3;
            SpeedSignificance = 3;
            TorqueSignificance = 3;
            PowerSignificance = 3;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as ConstantLoadEditorSignificance);
        }

        public bool Equals(ConstantLoadEditorSignificance? other)
        {
            return other != null &&
                PowerSignificance == other.PowerSignificance &&
                AdditionalInertiaSignificance == other.AdditionalInertiaSignificance &&
                TorqueSignificance == other.TorqueSignificance &&
                SpeedSignificance == other.SpeedSignificance;
        }

        public override int GetHashCode()
        {
            // The fields go into HashCode.Combine in a different order than Equals checks them;
            // only the set of fields has to match between the two methods, not the order.
            return HashCode.Combine(AdditionalInertiaSignificance, PowerSignificance, TorqueSignificance, SpeedSignificance);
        }
    }
}

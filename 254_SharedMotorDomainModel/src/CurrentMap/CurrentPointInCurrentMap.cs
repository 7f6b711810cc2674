/*
 * Holds one immutable operating point of a current map (voltage, speed, torque and current) and
 * compares points field by field through the significance library's double comparison. The object
 * overload of Equals rejects null and objects of a different runtime type, accepts the same
 * reference, and otherwise hands the work to the typed overload. A constant hash keeps hashed
 * collections consistent with that comparison.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.CurrentMap
{
    public class CurrentPointInCurrentMap : EqualityComparerBase<CurrentPointInCurrentMap>, IEquatable<CurrentPointInCurrentMap>
    {
        public double Voltage { get; }
        public double Speed { get; }
        public double Torque { get; }
        public double Current { get; }

        public CurrentPointInCurrentMap(double voltage, double speed, double torque, double current)
        {
            Voltage = voltage;
            Speed = speed;
            Torque = torque;
            Current = current;
        }

        /// <summary>
        /// The fields are checked in the order voltage, speed, torque, current, and the first
        /// mismatch returns false. Because each check uses the significance comparison, two points
        /// that differ only below its threshold count as equal.
        /// </summary>
        public bool Equals(CurrentPointInCurrentMap? other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Voltage, other.Voltage))
                return false;
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Speed, other.Speed))
                return false;
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Torque, other.Torque))
                return false;
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Current, other.Current))
                return false;
            return true;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((CurrentPointInCurrentMap)obj);
        }

        public override int GetHashCode()
        {
            // Equality is within the significance tolerance, so no exact field value can be hashed
            // consistently; all points share one hash code and Equals decides.
            return 397;
        }
    }
}

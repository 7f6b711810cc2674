/*
 * Immutable description of one section of a motion profile: its sequence and section ids, its
 * kinematic and load values, a per-subsection duration array and a validity flag. Values are set
 * once through the full constructor, and Clone rebuilds an instance from the current properties.
 * Equality compares the ids, name, type and flag exactly, compares the doubles through
 * Compare.Double.IsEqual, and compares the subsection arrays element by element. GetHashCode folds
 * the same properties into one integer.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.DomainModel.Commons.Printing.MeasurementPoints
{
    public class MotionProfileSection : EqualityComparerBase<MotionProfileSection>, ICloneable<MotionProfileSection>
    {
        public int SequenceId { get; }
        public string SequenceName { get; }
        public int SectionId { get; }
        public DirectionType Type { get; }
        public double Distance { get; }
        public double Position { get; }
        public double MaxVelocity { get; }
        public double Acceleration { get; }
        public double Duration { get; }
        /// <summary>
        /// Can be null; equality treats two nulls as equal, and hashing counts only the array's
        /// length.
        /// </summary>
        public double[] SubsectionDuration { get; }
        public double CumulativeTime { get; }
        public double AdditionalTorque { get; }
        public double AdditionalMass { get; }
        public double PolarDistance { get; }
        public double PolarAngle { get; }
        public double AdditionalInertia { get; }
        public double AdditionalForce { get; }
        public double AdditionalAngle { get; }
        public double Jerk { get; }
        public bool IsValid { get; }

        public MotionProfileSection(
            int sequenceId,
            string sequenceName,
            int sectionId,
            DirectionType type,
            double distance,
            double position,
            double maxVelocity,
            double acceleration,
            double duration,
            double[] subsectionDuration,
            double cumulativeTime,
            double additionalTorque,
            double additionalMass,
            double polarDistance,
            double polarAngle,
            double additionalInertia,
            double additionalForce,
            double additionalAngle,
            double jerk,
            bool isValid)
        {
            SequenceId = sequenceId;
            SequenceName = sequenceName;
            SectionId = sectionId;
            Type = type;
            Distance = distance;
            Position = position;
            MaxVelocity = maxVelocity;
            Acceleration = acceleration;
            Duration = duration;
            SubsectionDuration = subsectionDuration;
            CumulativeTime = cumulativeTime;
            AdditionalTorque = additionalTorque;
            AdditionalMass = additionalMass;
            PolarDistance = polarDistance;
            PolarAngle = polarAngle;
            AdditionalInertia = additionalInertia;
            AdditionalForce = additionalForce;
            AdditionalAngle = additionalAngle;
            Jerk = jerk;
            IsValid = isValid;
        }

        /// <summary>
        /// Leaves every property at its default: numbers zero, IsValid false, Type at its zero
        /// value, and SequenceName and SubsectionDuration null; because the properties are
        /// get-only, code cannot change them afterwards.
        /// </summary>
        public MotionProfileSection() {}

        public MotionProfileSection Clone()
        {
            // SubsectionDuration is passed by reference, so the clone and the source share one
            // array; every other value is a number, enum, bool or immutable string.
            return new MotionProfileSection(
                SequenceId,
                SequenceName,
                SectionId,
                Type, 
                Distance,
                Position,
                MaxVelocity,
                Acceleration,
                Duration,
                SubsectionDuration,
                CumulativeTime,
                AdditionalTorque,
                AdditionalMass,
                PolarDistance,
                PolarAngle,
                AdditionalInertia,
                AdditionalForce,
                AdditionalAngle,
                Jerk,
                IsValid);
        }

        /// <summary>
        /// Expects a non-null other, which Equals(object) guarantees; the &amp;&amp; chain stops at
        /// the first mismatch, so the array loop in SubsectionsEqual runs only when every scalar
        /// already matches.
        /// </summary>
        protected bool Equals(MotionProfileSection other)
        {
            return SequenceId == other.SequenceId &&
                   string.Equals(SequenceName, other.SequenceName) &&
                   SectionId == other.SectionId &&
                   Type == other.Type &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(Distance, other.Distance) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(Position, other.Position) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxVelocity, other.MaxVelocity) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(Acceleration, other.Acceleration) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(Duration, other.Duration) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(CumulativeTime, other.CumulativeTime) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalTorque, other.AdditionalTorque) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalMass, other.AdditionalMass) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(PolarDistance, other.PolarDistance) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(PolarAngle, other.PolarAngle) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalInertia, other.AdditionalInertia) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalForce, other.AdditionalForce) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(AdditionalAngle, other.AdditionalAngle) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(Jerk, other.Jerk) &&
                   IsValid == other.IsValid &&
                   SubsectionsEqual(SubsectionDuration, other.SubsectionDuration);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The same reference skips the field-by-field comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match means a derived instance never equals a base one, and it makes
            // the cast safe once the types agree.
            return obj.GetType() == GetType() && Equals((MotionProfileSection)obj);
        }

        protected bool SubsectionsEqual(double[] x, double[] y)
        {
            // Exactly one null makes the arrays differ.
            if ((x == null && y != null) || (x != null && y == null))
                return false;

            // Past the previous check, a null x means both arrays are null.
            if (x == null)
                return true;

            // For example, [1.0, 2.0] against [1.0] fails here before any element is compared.
            if (x.Length != y.Length)
                return false;

            // Elements are compared pairwise by index, using the same IsEqual as the scalar
            // properties.
            for (int c = 0; c < x.Length; c++)
            {
                if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(x[c], y[c]))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Starts from SequenceId, then for each later property computes (hash * 397) XOR
            // value, since * binds tighter than ^; for example, SequenceId 2 and SectionId 5 with
            // a null name give (2*397 ^ 0) = 794, then 794*397 ^ 5 = 315218 ^ 5 = 315223.
            int hashCode = SequenceId;
            // A null name contributes 0 instead of throwing.
            hashCode = hashCode * 397 ^ (SequenceName != null ? SequenceName.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ SectionId;
            hashCode = hashCode * 397 ^ (int)Type;
            hashCode = hashCode * 397 ^ Distance.GetHashCode();
            hashCode = hashCode * 397 ^ Position.GetHashCode();
            hashCode = hashCode * 397 ^ MaxVelocity.GetHashCode();
            hashCode = hashCode * 397 ^ Acceleration.GetHashCode();
            hashCode = hashCode * 397 ^ Duration.GetHashCode();
            // Only the array length is mixed in, so arrays of equal length add the same amount
            // whatever their contents; a null array counts as 0.
            hashCode = hashCode * 397 ^ (SubsectionDuration != null ? SubsectionDuration.Length : 0);
            hashCode = hashCode * 397 ^ CumulativeTime.GetHashCode();
            hashCode = hashCode * 397 ^ AdditionalTorque.GetHashCode();
            hashCode = hashCode * 397 ^ AdditionalMass.GetHashCode();
            hashCode = hashCode * 397 ^ PolarDistance.GetHashCode();
            hashCode = hashCode * 397 ^ PolarAngle.GetHashCode();
            hashCode = hashCode * 397 ^ AdditionalInertia.GetHashCode();
            hashCode = hashCode * 397 ^ AdditionalForce.GetHashCode();
            hashCode = hashCode * 397 ^ AdditionalAngle.GetHashCode();
            hashCode = hashCode * 397 ^ Jerk.GetHashCode();
            hashCode = hashCode * 397 ^ IsValid.GetHashCode();
            return hashCode;
        }
    }
}

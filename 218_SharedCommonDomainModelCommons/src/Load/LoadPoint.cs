using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons.Load
{
    /// <summary>
    /// One operating point of a load cycle. All values are settable and equality compares them
    /// within tolerance, so a point's equality can change after construction.
    /// </summary>
    public class LoadPoint : EqualityComparerBase<LoadPoint>, ILoadPoint
    {
        /// <summary>
        /// The speed.
        /// </summary>
        public double Speed { get; set; }

        /// <summary>
        /// The torque.
        /// </summary>
        public double Torque { get; set; }

        /// <summary>
        /// The acceleration.
        /// </summary>
        public double Acceleration { get; set; }

        /// <summary>
        /// The torque gravity regenerative.
        /// </summary>
        public double TorqueGravityRegenerative { get; set; }

        /// <summary>
        /// The torque friction regenerative.
        /// </summary>
        public double TorqueFrictionRegenerative { get; set; }

        /// <summary>
        /// The torque gravity without efficiency.
        /// </summary>
        public double TorqueGravityWithoutEfficiency { get; set; }

        /// <summary>
        /// The torque friction without efficiency.
        /// </summary>
        public double TorqueFrictionWithoutEfficiency { get; set; }

        /// <summary>
        /// The total efficiency.
        /// </summary>
        public double TotalEfficiency { get; set; }

        /// <summary>
        /// The inertia.
        /// </summary>
        public double Inertia { get; set; }

        /// <summary>
        /// Pause type of the load point
        /// </summary>
        public PauseType PauseType { get; set; }

        /// <summary>
        /// Sequential order of the movement for debugging purpose
        /// </summary>
        public int MovementIndex { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <param name="torque">The torque.</param>
        /// <param name="acceleration">The acceleration.</param>
        /// <param name="torqueGravityRegenerative">The torqueGravityRegenerative.</param>
        /// <param name="torqueFrictionRegenerative">The torqueFrictionRegenerative.</param>
        /// <param name="torqueGravityWithoutEfficiency">The torqueGravityWithoutEfficiency.</param>
        /// <param name="torqueFrictionWithoutEfficiency">The torqueFrictionWithoutEfficiency.</param>
        /// <param name="totalEfficiency">The totalEfficiency.</param>
        /// <param name="inertia">The inertia.</param>
        /// <param name="pauseType">The pause type.</param>
        /// <param name="movementIndex">The movementIndex i.e. the sequence of the movement.</param>
        public LoadPoint
        (
            double speed,
            double torque,
            double acceleration,
            double torqueGravityRegenerative,
            double torqueFrictionRegenerative,
            double torqueGravityWithoutEfficiency,
            double torqueFrictionWithoutEfficiency,
            double totalEfficiency,
            double inertia,
            PauseType pauseType,
            int movementIndex
        )
        {
            // Arguments are stored as given, so a point built here equals one built from the same
            // values.
            Speed = speed;
            Torque = torque;
            Acceleration = acceleration;
            TorqueGravityRegenerative = torqueGravityRegenerative;
            TorqueFrictionRegenerative = torqueFrictionRegenerative;
            TorqueGravityWithoutEfficiency = torqueGravityWithoutEfficiency;
            TorqueFrictionWithoutEfficiency = torqueFrictionWithoutEfficiency;
            TotalEfficiency = totalEfficiency;
            Inertia = inertia;
            PauseType = pauseType;
            MovementIndex = movementIndex;
        }

        /// <summary>
        /// Determines whether all properties are equal with property fuzzy values
        /// </summary>
        /// <param name="other">The object with which to compare.</param>
        /// <returns>True if all properties are the same, false otherwise.</returns>
        public bool ValueEquals(LoadPoint other)
        {
            // A null argument is never equal and never throws.
            if (other == null)
            {
                return false;
            }

            // Doubles are compared through Double.IsEqual, while MovementIndex and PauseType must
            // match exactly. Two points with identical physical values from different movements
            // are therefore not equal.
            return
                Compare.Double.IsEqual(Speed, other.Speed) &&
                Compare.Double.IsEqual(Torque, other.Torque) &&
                Compare.Double.IsEqual(Acceleration, other.Acceleration) &&
                Compare.Double.IsEqual(TorqueGravityRegenerative, other.TorqueGravityRegenerative) &&
                Compare.Double.IsEqual(TorqueFrictionRegenerative, other.TorqueFrictionRegenerative) &&
                Compare.Double.IsEqual(TorqueGravityWithoutEfficiency, other.TorqueGravityWithoutEfficiency) &&
                Compare.Double.IsEqual(TorqueFrictionWithoutEfficiency, other.TorqueFrictionWithoutEfficiency) &&
                Compare.Double.IsEqual(TotalEfficiency, other.TotalEfficiency) &&
                Compare.Double.IsEqual(Inertia, other.Inertia) &&
                MovementIndex.Equals(other.MovementIndex) &&
                PauseType == other.PauseType;

        }
        public bool Equals(LoadPoint other)
        {
            if (other == null)
            {
                return false;
            }

            // Same field-by-field rule as ValueEquals. Keep both in step when a property is added,
            // or the two checks will disagree.
            return
                Compare.Double.IsEqual(Speed, other.Speed) &&
                Compare.Double.IsEqual(Torque, other.Torque) &&
                Compare.Double.IsEqual(Acceleration, other.Acceleration) &&
                Compare.Double.IsEqual(TorqueGravityRegenerative, other.TorqueGravityRegenerative) &&
                Compare.Double.IsEqual(TorqueFrictionRegenerative, other.TorqueFrictionRegenerative) &&
                Compare.Double.IsEqual(TorqueGravityWithoutEfficiency, other.TorqueGravityWithoutEfficiency) &&
                Compare.Double.IsEqual(TorqueFrictionWithoutEfficiency, other.TorqueFrictionWithoutEfficiency) &&
                Compare.Double.IsEqual(TotalEfficiency, other.TotalEfficiency) &&
                Compare.Double.IsEqual(Inertia, other.Inertia) &&
                MovementIndex.Equals(other.MovementIndex) &&
                PauseType == other.PauseType;
        }
        public override bool Equals(object obj)
        {
            // The as-cast yields null for a null argument or a non-LoadPoint, and the typed
            // overload returns false for null.
            return Equals(obj as LoadPoint);
        }
        public override int GetHashCode()
        {
            // Equality is tolerance-based, so two equal points may differ in their raw doubles and
            // any hash built from them could split them. A constant hash keeps hashing consistent
            // with Equals, and hashed collections then rely on Equals for every entry.
            return 0;
        }

    }
}

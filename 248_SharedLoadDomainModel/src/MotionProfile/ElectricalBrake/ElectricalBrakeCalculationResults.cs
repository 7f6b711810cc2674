/*
 * Holds the figures for one movement of an electrical brake calculation, tied to it by
 * MovementIndex, as settable values with no computation of their own.
 */
namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake
{
    public class ElectricalBrakeCalculationResults
    {
        public int MovementIndex { get; set; }

        /// <summary>
        /// A public field rather than a property, starting at zero; every other member is an
        /// auto-property starting at its type's default.
        /// </summary>
        public double AdditionalAngleOfInclination = 0.0;
        public bool IsBackward { get; set; }

        public double ResultingAngle { get; set; }

        public double MaximumDeceleration { get; set; }

        public double DurationOfDeceleration { get; set; }

        public double DistanceOfDeceleration { get; set; }

        public double MaxVelocity { get; set; }

        public double AdditionalMass { get; set; }

        public double AdditionalMomentOfInertia { get; set; }

        public double AdditionalForce { get; set; }

        public double AdditionalTorque { get; set; }

        public double BrakingEffect { get; set; }

        public double Power { get; set; }

        public double Energy { get; set; }

        public double MaximumSpeed { get; set; }

        public double MaximumDecelerationSpeed { get; set; }
        public bool IsAntiSlipAccelerationLimitExceeded
        {
            get;
            set;
        }
    }
}

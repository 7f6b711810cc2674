using Shared.Common.DomainModel.Commons;
using System;
using Significance = Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Class defining the requirements for linear feeders which have a direct effect on motor dimensioning
    /// </summary>
    public class RequirementsForLinearFeeder : EqualityComparerBase<RequirementsForLinearFeeder>
    {
        /// <summary>
        /// Values are stored as given, with no range checks; MaximumForce and EffectivePower are
        /// derived and not stored.
        /// </summary>
        public RequirementsForLinearFeeder(double effectiveForce, double loadCycleMaximumForce, double electricalBrakingMaximumForce, double? staticLoadForce,
            double averageVelocity, double velocityAtMaximumForce, double maximumVelocity, double calculatedTraversingDistance, bool mechanicalHoldingBrakeUsed)
        {
            // Velocities are taken in m/min and forces in N, which the EffectivePower conversion
            // relies on.
            EffectiveForce = effectiveForce;
            LoadCycleMaximumForce = loadCycleMaximumForce;
            ElectricalBrakingMaximumForce = electricalBrakingMaximumForce;
            StaticLoadForce = staticLoadForce;
            AverageVelocity = averageVelocity;
            VelocityAtMaximumForce = velocityAtMaximumForce;
            MaximumVelocity = maximumVelocity;
            CalculatedTraversingDistance = calculatedTraversingDistance;
            MechanicalHoldingBrakeUsed = mechanicalHoldingBrakeUsed;
        }

        /// <summary>
        /// Effective force of the load, [N]
        /// </summary>
        public double EffectiveForce { get; }

        /// <summary>
        /// Maximum force of load cycle, [N]
        /// </summary>
        public double LoadCycleMaximumForce { get; }

        /// <summary>
        /// Maximum force with electrical braking of the load cycle [N]
        /// </summary>
        public double ElectricalBrakingMaximumForce { get; }

        /// <summary>
        /// Maximum force of the load, [N] out of <see cref="LoadCycleMaximumForce"/> and <see cref="ElectricalBrakingMaximumForce "/>
        /// </summary>
        public double MaximumForce => Math.Max(LoadCycleMaximumForce, ElectricalBrakingMaximumForce);

        /// <summary>
        /// Continuous force of the load, [N]
        /// </summary>
        public double? StaticLoadForce { get; }

        /// <summary>
        /// Average velocity of the lead feeder, [m/min]
        /// </summary>
        public double AverageVelocity { get; }

        /// <summary>
        /// Velocity at maximum force [m/min]
        /// </summary>
        public double VelocityAtMaximumForce { get; }

        /// <summary>
        /// Maximum velocity of the lead feeder, [m/min]
        /// </summary>
        public double MaximumVelocity { get; }

        /// <summary>
        /// Effective power of the motor, [kW]
        /// </summary>
        public double EffectivePower => EffectiveForce * AverageVelocity / 60000;

        /// <summary>
        /// Traversing distance of the load, [m]
        /// </summary>
        public double CalculatedTraversingDistance { get; }

        /// <summary>
        /// Is the mechanical holding brake is used
        /// </summary>
        public bool MechanicalHoldingBrakeUsed { get; }

        /// <inherit />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is RequirementsForLinearFeeder otherRequirementsForLinearFeeder))
            {
                return false;
            }

            // Every double is compared within the Significance tolerance; the derived MaximumForce
            // and EffectivePower are not compared because they follow from the stored values.
            if (!Significance.Compare.Double.IsEqual(EffectiveForce, otherRequirementsForLinearFeeder.EffectiveForce))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(LoadCycleMaximumForce, otherRequirementsForLinearFeeder.LoadCycleMaximumForce))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(ElectricalBrakingMaximumForce, otherRequirementsForLinearFeeder.ElectricalBrakingMaximumForce))
            {
                return false;
            }

            // The nullable overload handles an absent static load force; null on both sides is
            // equal.
            if (!Significance.Compare.Double.IsEqual(StaticLoadForce, otherRequirementsForLinearFeeder.StaticLoadForce))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(AverageVelocity, otherRequirementsForLinearFeeder.AverageVelocity))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(VelocityAtMaximumForce, otherRequirementsForLinearFeeder.VelocityAtMaximumForce))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(MaximumVelocity, otherRequirementsForLinearFeeder.MaximumVelocity))
            {
                return false;
            }

            if (!Significance.Compare.Double.IsEqual(CalculatedTraversingDistance, otherRequirementsForLinearFeeder.CalculatedTraversingDistance))
            {
                return false;
            }

            if (MechanicalHoldingBrakeUsed != otherRequirementsForLinearFeeder.MechanicalHoldingBrakeUsed)
            {
                return false;
            }

            return true;
        }

        /// <inherit />
        public override int GetHashCode()
        {
            // Exact doubles are hashed while Equals uses a tolerance, so instances that are equal
            // within tolerance may still hash differently.
            HashCode hashCode = new HashCode();

            hashCode.Add(EffectiveForce);
            hashCode.Add(LoadCycleMaximumForce);
            hashCode.Add(ElectricalBrakingMaximumForce);
            hashCode.Add(StaticLoadForce);
            hashCode.Add(AverageVelocity);
            hashCode.Add(VelocityAtMaximumForce);
            hashCode.Add(MaximumVelocity);
            hashCode.Add(CalculatedTraversingDistance);
            hashCode.Add(MechanicalHoldingBrakeUsed);

            return hashCode.ToHashCode();
        }

        public RequirementsForLinearFeeder Clone()
        {
            // Arguments follow the constructor order; swapping two velocities or forces compiles
            // without error but gives wrong requirements.
            return new RequirementsForLinearFeeder(EffectiveForce, LoadCycleMaximumForce, ElectricalBrakingMaximumForce, StaticLoadForce,
                AverageVelocity, VelocityAtMaximumForce, MaximumVelocity, CalculatedTraversingDistance, MechanicalHoldingBrakeUsed);
        }
    }
}

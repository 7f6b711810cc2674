/*
 * Holds an optional radial force, its angle and its lever arm as an immutable value that can be
 * cloned and compared by value.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;

namespace Shared.Motor.DomainModel.GearedMotor
{
	public class RadialForce : EqualityComparerBase<RadialForce>, ICloneable<RadialForce>
	{
		private readonly double? force;
		private readonly double? angle;
		private readonly double? leverArm;

		public double? Force => force;
		public double? Angle => angle;
		public double? LeverArm => leverArm;

		public RadialForce(double? force, double? angle, double? leverArm)
		{
			this.force = force;
			this.angle = angle;
			this.leverArm = leverArm;
		}

		/// <summary>
		/// The parameterless form leaves all three values null.
		/// </summary>
		public RadialForce()
		{
			this.force = null;
			this.angle = null;
			this.leverArm = null;
		}

		/// <summary>
		/// Returns a new instance with the same three values. Because the type is immutable, the
		/// copy differs only in reference identity.
		/// </summary>
		public RadialForce Clone()
		{
			return new RadialForce(Force, Angle, LeverArm);
		}

		public override bool Equals(object? obj)
		{
			// The two-argument Equals calls resolve to the static object.Equals, so two nulls
			// match and values compare exactly through double.Equals after boxing.
			return obj is RadialForce other
				&& Equals(Force, other.Force)
				&& Equals(Angle, other.Angle)
				&& Equals(LeverArm, other.LeverArm);
		}

		public override int GetHashCode()
		{
			// Combines the three hashes with a fixed seed and multiplier. unchecked lets the
			// multiplication wrap around, and a null value contributes 0 through
			// Nullable<double>.GetHashCode.
			unchecked
			{
				int hashCode = 166893436;
				hashCode = hashCode * -1521134295 + Force.GetHashCode();
				hashCode = hashCode * -1521134295 + Angle.GetHashCode();
				hashCode = hashCode * -1521134295 + LeverArm.GetHashCode();
				return hashCode;
			}
		}
	}
}

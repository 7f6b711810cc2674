/*
 * Describes one stage of a planetary gearbox as a set of optional values: stage type, ratio,
 * efficiency, inertia, Woehler coefficients, service life, continuous output torque, reference
 * output speed, bearing type and a K4 factor. Instances are immutable once constructed, and any
 * value may be null. Equality compares the two enum members exactly and every double through the
 * nullable comparison of the Significance namespace. The hash code combines all eleven members.
 */
using System.Diagnostics.CodeAnalysis;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor
{
	public class PlanetaryGearboxStage : EqualityComparerBase<PlanetaryGearboxStage>
	{
		/// <summary>
		/// Stores every argument unchanged, with no range or null checks; a null stageRatio, for
		/// example, stays null.
		/// </summary>
		public PlanetaryGearboxStage(GearboxStageType? stageType, double? stageRatio, double? stageEfficiency,
			double? stageInertia, double? stageWoehlerCoefficientA, double? stageWoehlerCoefficientB, double? stageServiceLife,
			double? stageContinuousOutputTorque, double? stageReferenceOutputSpeed, Enums.GearboxBearingType? stageBearingType,
			double? stageK4Factor)
		{
			StageType = stageType;
			StageRatio = stageRatio;
			StageEfficiency = stageEfficiency;
			StageInertia = stageInertia;
			StageWoehlerCoefficientA = stageWoehlerCoefficientA;
			StageWoehlerCoefficientB = stageWoehlerCoefficientB;
			StageServiceLife = stageServiceLife;
			StageContinuousOutputTorque = stageContinuousOutputTorque;
			StageReferenceOutputSpeed = stageReferenceOutputSpeed;
			StageBearingType = stageBearingType;
			StageK4Factor = stageK4Factor;
		}

		public GearboxStageType? StageType { get; }
		public double? StageRatio { get; }
		public double? StageEfficiency { get; }
		public double? StageInertia { get; }
		public double? StageWoehlerCoefficientA { get; }
		public double? StageWoehlerCoefficientB { get; }
		public double? StageServiceLife { get; }
		public double? StageContinuousOutputTorque { get; }
		public double? StageReferenceOutputSpeed { get; }
		public GearboxBearingType? StageBearingType { get; }
		public double? StageK4Factor { get; }

		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj is not PlanetaryGearboxStage other)
			{
				return false;
			}

			// StageType and StageBearingType use lifted == on nullable enums, so null equals null
			// and null differs from any value. The doubles go through
			// Compare.Double.IsNullableEqual.
			return StageType == other.StageType
				&& Compare.Double.IsNullableEqual(StageRatio, other.StageRatio)
				&& Compare.Double.IsNullableEqual(StageEfficiency, other.StageEfficiency)
				&& Compare.Double.IsNullableEqual(StageInertia, other.StageInertia)
				&& Compare.Double.IsNullableEqual(StageWoehlerCoefficientA, other.StageWoehlerCoefficientA)
				&& Compare.Double.IsNullableEqual(StageWoehlerCoefficientB, other.StageWoehlerCoefficientB)
				&& Compare.Double.IsNullableEqual(StageServiceLife, other.StageServiceLife)
				&& Compare.Double.IsNullableEqual(StageContinuousOutputTorque, other.StageContinuousOutputTorque)
				&& Compare.Double.IsNullableEqual(StageReferenceOutputSpeed, other.StageReferenceOutputSpeed)
				&& StageBearingType == other.StageBearingType
				&& Compare.Double.IsNullableEqual(StageK4Factor, other.StageK4Factor);
		}

		public override int GetHashCode()
		{
			// Hashes the raw values of all eleven members in the same order that Equals lists
			// them.
			var hash = new System.HashCode();
			hash.Add(StageType);
			hash.Add(StageRatio);
			hash.Add(StageEfficiency);
			hash.Add(StageInertia);
			hash.Add(StageWoehlerCoefficientA);
			hash.Add(StageWoehlerCoefficientB);
			hash.Add(StageServiceLife);
			hash.Add(StageContinuousOutputTorque);
			hash.Add(StageReferenceOutputSpeed);
			hash.Add(StageBearingType);
			hash.Add(StageK4Factor);
			return hash.ToHashCode();
		}
	}
}

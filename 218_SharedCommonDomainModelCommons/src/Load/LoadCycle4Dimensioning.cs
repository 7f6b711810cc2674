/*
 * Holds the data a load cycle hands to drive dimensioning: equal-length load segments, torque,
 * speed, inertia and optional limits, plus a mechanical model that decides how effective power is
 * computed. Values enter through the JSON constructor or the serialization constructor, and leave
 * through GetObjectData; both use the property names as keys, so renaming a property changes the
 * serialized form. Equals and GetHashCode compare field by field, with doubles checked through
 * Compare.Double.IsEqual. TotalDuration, EffectivePower and BrakeInPause are computed on each
 * read, so they need LoadSegments and MechanicalModelData to be set first.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons.Load;

[Serializable]
public sealed class LoadCycle4Dimensioning : EqualityComparerBase<LoadCycle4Dimensioning>, ICloneable<LoadCycle4Dimensioning>, System.Runtime.Serialization.ISerializable
{
	public IReadOnlyList<LoadCycle4DimensioningSegment> LoadSegments { get; set; }

	public double DeltaT { get; set; }

	public double EffectiveTorque { get; set; }

	public double AverageSpeed { get; set; }

	public double AdditionalInertiaMotorSide { get; set; }

	public double SumOfInertiaLoadSide { get; set; }

	public double DistancePerRotation { get; set; }

	public double? MaxStaticTorque { get; set; }

	public double? MinConstantSpeed { get; set; }

	public bool FrictionInBreak { get; set; }

	public int TotalSwitchingOperations { get; set; }

	public LoadCycle4DimensioningMaxValues LoadCycle4MaxValues { get; set; }

	/// <summary>
	/// Treats every segment as lasting DeltaT, so 500 segments at DeltaT 0.01 give 5; a null
	/// LoadSegments throws here.
	/// </summary>
	public double TotalDuration => DeltaT * LoadSegments.Count;

	public double EffectivePower => GetEffectivePower();

	/// <summary>
	/// True as soon as any segment has IsTorqueOff set; an empty list gives false.
	/// </summary>
	public bool BrakeInPause => LoadSegments.Any(x => x.IsTorqueOff);

	public MechanicalModelData MechanicalModelData { get; set; }

	/// <summary>
	/// Stores each argument as given, with no checks, so null segments or model data are only
	/// noticed later by the computed properties.
	/// </summary>
	[JsonConstructor]
	public LoadCycle4Dimensioning(
		IReadOnlyList<LoadCycle4DimensioningSegment> loadSegments,
		double effectiveTorque,
		double averageSpeed,
		double additionalInertiaMotorSide,
		double sumOfInertiaLoadSide,
		double distancePerRotation,
		double? maxStaticTorque,
		double? minConstantSpeed,
		bool frictionInBreak,
		double deltaT,
		int totalSwitchingOperations,
		LoadCycle4DimensioningMaxValues loadCycle4MaxValues,
		MechanicalModelData modelData
	)
	{
		LoadSegments = loadSegments;
		EffectiveTorque = effectiveTorque;
		AverageSpeed = averageSpeed;
		AdditionalInertiaMotorSide = additionalInertiaMotorSide;
		SumOfInertiaLoadSide = sumOfInertiaLoadSide;
		DistancePerRotation = distancePerRotation;
		MaxStaticTorque = maxStaticTorque;
		MinConstantSpeed = minConstantSpeed;
		FrictionInBreak = frictionInBreak;
		DeltaT = deltaT;
		TotalSwitchingOperations = totalSwitchingOperations;
		LoadCycle4MaxValues = loadCycle4MaxValues;
		MechanicalModelData = modelData;
	}

	/// <summary>
	/// Reads back the entries written by GetObjectData in whatever order they come; entries with
	/// unknown names are skipped, and properties with no entry keep their default values.
	/// </summary>
	private LoadCycle4Dimensioning(
		System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{
		foreach (var entry in info)
		{
			switch (entry.Name)
			{
				case nameof(LoadSegments):
					LoadSegments = (IReadOnlyList<LoadCycle4DimensioningSegment>)info.GetValue(nameof(LoadSegments), typeof(IReadOnlyList<LoadCycle4DimensioningSegment>));
					break;

				case nameof(DeltaT):
					DeltaT = (double)info.GetValue(nameof(DeltaT), typeof(double));
					break;

				case nameof(EffectiveTorque):
					EffectiveTorque = (double)info.GetValue(nameof(EffectiveTorque), typeof(double));
					break;

				case nameof(AverageSpeed):
					AverageSpeed = (double)info.GetValue(nameof(AverageSpeed), typeof(double));
					break;

				case nameof(AdditionalInertiaMotorSide):
					AdditionalInertiaMotorSide = (double)info.GetValue(nameof(AdditionalInertiaMotorSide), typeof(double));
					break;

				case nameof(SumOfInertiaLoadSide):
					SumOfInertiaLoadSide = (double)info.GetValue(nameof(SumOfInertiaLoadSide), typeof(double));
					break;

				case nameof(DistancePerRotation):
					DistancePerRotation = (double)info.GetValue(nameof(DistancePerRotation), typeof(double));
					break;

				case nameof(MaxStaticTorque):
					MaxStaticTorque = (double?)info.GetValue(nameof(MaxStaticTorque), typeof(double?));
					break;

				case nameof(MinConstantSpeed):
					MinConstantSpeed = (double?)info.GetValue(nameof(MinConstantSpeed), typeof(double?));
					break;

				case nameof(FrictionInBreak):
					FrictionInBreak = (bool)info.GetValue(nameof(FrictionInBreak), typeof(bool));
					break;

				case nameof(TotalSwitchingOperations):
					TotalSwitchingOperations = (int)info.GetValue(nameof(TotalSwitchingOperations), typeof(int));
					break;

				case nameof(LoadCycle4MaxValues):
					LoadCycle4MaxValues = (LoadCycle4DimensioningMaxValues)info.GetValue(nameof(LoadCycle4MaxValues), typeof(LoadCycle4DimensioningMaxValues));
					break;

				case nameof(MechanicalModelData):
					MechanicalModelData =
						(MechanicalModelData)
						info.GetValue(nameof(MechanicalModelData), typeof(MechanicalModelData));
					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// Returns false for null or another type, then checks each stored property in turn and stops
	/// at the first that differs; the computed properties are not compared, since they follow from
	/// the stored ones.
	/// </summary>
	public override bool Equals(object obj)
	{
		var other = obj as LoadCycle4Dimensioning;
		if (other == null) return false;
		// Element-wise comparison of the two segment lists through SequenceEqualSafe, so segment
		// order matters.
		if (!LoadSegments.SequenceEqualSafe(other.LoadSegments)) return false;
		if (!Compare.Double.IsEqual(DeltaT, other.DeltaT)) return false;
		if (!Compare.Double.IsEqual(EffectiveTorque, other.EffectiveTorque)) return false;
		if (!Compare.Double.IsEqual(AverageSpeed, other.AverageSpeed)) return false;
		if (!Compare.Double.IsEqual(AdditionalInertiaMotorSide, other.AdditionalInertiaMotorSide)) return false;
		if (!Compare.Double.IsEqual(SumOfInertiaLoadSide, other.SumOfInertiaLoadSide)) return false;
		if (!Compare.Double.IsEqual(DistancePerRotation, other.DistancePerRotation)) return false;
		// The nullable overloads of IsEqual are used for MaxStaticTorque and MinConstantSpeed.
		if (!Compare.Double.IsEqual(MaxStaticTorque, other.MaxStaticTorque)) return false;
		if (!Compare.Double.IsEqual(MinConstantSpeed, other.MinConstantSpeed)) return false;
		if (FrictionInBreak != other.FrictionInBreak) return false;
		if (TotalSwitchingOperations != other.TotalSwitchingOperations) return false;
		if (!(EqualityComparer<LoadCycle4DimensioningMaxValues>.Default.Equals(LoadCycle4MaxValues, other.LoadCycle4MaxValues))) return false;
		// The static object.Equals accepts null on either side before calling the instance Equals.
		if (!Equals(MechanicalModelData,other.MechanicalModelData)) return false;
		return true;
	}

	/// <summary>
	/// Adds the hash codes of the stored values instead of combining them in order, so swapping the
	/// values of two double properties yields the same hash.
	/// </summary>
	public override int GetHashCode()
	{
		// Null optional values add 0, so they leave the sum unchanged.
		var hash = MaxStaticTorque?.GetHashCode() ?? 0;
		hash += MinConstantSpeed?.GetHashCode() ?? 0;
		if (LoadCycle4MaxValues != null) hash += LoadCycle4MaxValues.GetHashCode();

		return
			hash +
			EffectiveTorque.GetHashCode() +
			AverageSpeed.GetHashCode() +
			DeltaT.GetHashCode() +
			FrictionInBreak.GetHashCode() +
			AdditionalInertiaMotorSide.GetHashCode() +
			SumOfInertiaLoadSide.GetHashCode() +
			DistancePerRotation.GetHashCode() +
			TotalDuration.GetHashCode() +
			LoadSegments.Count.GetHashCode() +
			LoadSegments.GetEnumerableHashCode() +
			MechanicalModelData.GetHashCode();
	}

	/// <summary>
	/// Passes the current values to the public constructor; the LoadSegments list is handed over as
	/// the same instance, not copied.
	/// </summary>
	public LoadCycle4Dimensioning Clone()
	{
		return new LoadCycle4Dimensioning(
			LoadSegments,
			EffectiveTorque,
			AverageSpeed,
			AdditionalInertiaMotorSide,
			SumOfInertiaLoadSide,
			DistancePerRotation,
			MaxStaticTorque,
			MinConstantSpeed,
			FrictionInBreak,
			DeltaT,
			TotalSwitchingOperations,
			LoadCycle4MaxValues,
			MechanicalModelData);
	}

	/// <summary>
	/// Writes the thirteen stored properties under their nameof keys, matching the cases in the
	/// private constructor; the computed properties are not written, because they are rebuilt from
	/// these values.
	/// </summary>
	public void GetObjectData(
		System.Runtime.Serialization.SerializationInfo info,
		System.Runtime.Serialization.StreamingContext context)
	{
		if (info == null) throw new System.ArgumentNullException(nameof(info));

		info.AddValue(nameof(LoadSegments), LoadSegments, typeof(IReadOnlyList<LoadCycle4DimensioningSegment>));
		info.AddValue(nameof(DeltaT), DeltaT, typeof(double));
		info.AddValue(nameof(EffectiveTorque), EffectiveTorque, typeof(double));
		info.AddValue(nameof(AverageSpeed), AverageSpeed, typeof(double));
		info.AddValue(nameof(AdditionalInertiaMotorSide), AdditionalInertiaMotorSide, typeof(double));
		info.AddValue(nameof(SumOfInertiaLoadSide), SumOfInertiaLoadSide, typeof(double));
		info.AddValue(nameof(DistancePerRotation), DistancePerRotation, typeof(double));
		info.AddValue(nameof(MaxStaticTorque), MaxStaticTorque, typeof(double?));
		info.AddValue(nameof(MinConstantSpeed), MinConstantSpeed, typeof(double?));
		info.AddValue(nameof(FrictionInBreak), FrictionInBreak, typeof(bool));
		info.AddValue(nameof(TotalSwitchingOperations), TotalSwitchingOperations, typeof(int));
		info.AddValue(nameof(LoadCycle4MaxValues), LoadCycle4MaxValues, typeof(LoadCycle4DimensioningMaxValues));
		info.AddValue(nameof(MechanicalModelData),MechanicalModelData, typeof(MechanicalModelData));
	}

	/// <summary>
	/// Picks the divisor from MechanicalModelData.ModelType, so MechanicalModelData must be set
	/// before EffectivePower is read.
	/// </summary>
	private double GetEffectivePower()
	{
		if (MechanicalModelData.ModelType == ModelType.LinearDrivenModel)
		{
			// With torque 100 and speed 3000 this gives 100 * 3000 / 60000 = 5.
			return EffectiveTorque * AverageSpeed / 60000;
		}

		// Every model type other than LinearDrivenModel takes this branch; with torque 100 and
		// speed 3000 it gives about 31.42.
		return EffectiveTorque * AverageSpeed / 9549.29658551372;
	}
}

/*
 * Holds an immutable snapshot of where a view sits within an axis: the ids of the axis, load
 * cycle, mechanical system and motion profile, whether each of the last three is available, and
 * which kind of load input applies. The constructor only stores its eleven arguments. Equals and
 * GetHashCode both cover all eleven, so two snapshots built from the same values compare equal and
 * hash alike.
 */
using System;

using Shared.Common.DomainModel.Commons;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public class NavigationInformation : EqualityComparerBase<NavigationInformation>
{
	public string AxisId { get; }

	public string LoadCycleId { get; }

	public string MechanicalSystemId { get; }

	public string MotionProfileId { get; }

	public bool LoadCycleAvailable { get; }

	public bool MechanicalSystemAvailable { get; }

	public bool MotionProfileAvailable { get; }

	public bool IsLoadCycleImport { get; }

	public bool IsConstantLoad { get; }

	public bool IsLoadCycle { get; }

	public bool IsLoadCharacteristic { get; }

	public NavigationInformation(string axisId, string loadCycleId, string mechanicalSystemId, string motionProfileId,
	bool loadCycleAvailable, bool mechanicalSystemAvailable, bool motionProfileAvailable, bool isLoadCycleImport,
	bool isConstantLoad, bool isLoadCycle, bool isLoadCharacteristic)
	{
		AxisId = axisId;
		LoadCycleId = loadCycleId;
		MechanicalSystemId = mechanicalSystemId;
		MotionProfileId = motionProfileId;
		LoadCycleAvailable = loadCycleAvailable;
		MechanicalSystemAvailable = mechanicalSystemAvailable;
		MotionProfileAvailable = motionProfileAvailable;
		IsLoadCycleImport = isLoadCycleImport;
		IsConstantLoad = isConstantLoad;
		IsLoadCycle = isLoadCycle;
		IsLoadCharacteristic = isLoadCharacteristic;
	}

	/// <summary>
	/// Strings are compared with the static string.Equals, which is ordinal and treats two nulls as
	/// equal; the first mismatch returns false.
	/// </summary>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj)) return true;
		if (!(obj is NavigationInformation that)) return false;

		if (!string.Equals(AxisId, that.AxisId)) return false;
		if (!string.Equals(LoadCycleId, that.LoadCycleId)) return false;
		if (!string.Equals(MechanicalSystemId, that.MechanicalSystemId)) return false;
		if (!string.Equals(MotionProfileId, that.MotionProfileId)) return false;
		if (LoadCycleAvailable != that.LoadCycleAvailable) return false;
		if (MechanicalSystemAvailable != that.MechanicalSystemAvailable) return false;
		if (MotionProfileAvailable != that.MotionProfileAvailable) return false;
		if (IsLoadCycleImport != that.IsLoadCycleImport) return false;
		if (IsConstantLoad != that.IsConstantLoad) return false;
		if (IsLoadCycle != that.IsLoadCycle) return false;
		if (IsLoadCharacteristic != that.IsLoadCharacteristic) return false;
		return true;
	}

	public override int GetHashCode()
	{
		// Each step multiplies by 31 and adds the next field, so field order changes the result,
		// and unchecked lets the product wrap instead of throwing. Null strings add 0 and bools
		// add 1 or 0, which agrees with Equals. With AxisId null the first step gives 31 × 17 + 0
		// = 527, and a null LoadCycleId then gives 31 × 527 = 16337.
		unchecked
		{
			var hash = 17;
			hash = 31 * hash + (AxisId?.GetHashCode() ?? 0);
			hash = 31 * hash + (LoadCycleId?.GetHashCode() ?? 0);
			hash = 31 * hash + (MechanicalSystemId?.GetHashCode() ?? 0);
			hash = 31 * hash + (MotionProfileId?.GetHashCode() ?? 0);
			hash = 31 * hash + LoadCycleAvailable.GetHashCode();
			hash = 31 * hash + MechanicalSystemAvailable.GetHashCode();
			hash = 31 * hash + MotionProfileAvailable.GetHashCode();
			hash = 31 * hash + IsLoadCycleImport.GetHashCode();
			hash = 31 * hash + IsConstantLoad.GetHashCode();
			hash = 31 * hash + IsLoadCycle.GetHashCode();
			hash = 31 * hash + IsLoadCharacteristic.GetHashCode();
			return hash;
		}
	}
}

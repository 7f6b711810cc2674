/*
 * Holds the values for one control-electronics validation: CPU order number, counts per control
 * unit type, combi count, optional CNC software and high-performance axis count. Clone copies the
 * dictionary, and Equals and GetHashCode cover all five values so inputs compare by content.
 */
#nullable enable

namespace Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;

using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

public sealed class ControlElectronicsValidationInput : ICloneable<ControlElectronicsValidationInput>, IEquatable<ControlElectronicsValidationInput>
{
	public string CpuOrderNumber { get; }

	public IDictionary<ControlUnitType, int> ControlUnits { get; }

	public int AssignedCombiCount { get; }

	public string? CncSoftware { get; }

	public int HighPerformanceAxisCount { get; }

	public ControlElectronicsValidationInput(string cpuOrderNumber, IDictionary<ControlUnitType, int> controlUnits, int assignedCombiCount, string? cncSoftware, int highPerformanceAxisCount)
	{
		CpuOrderNumber = cpuOrderNumber;
		// The caller's dictionary is stored as given, so later changes to it show through here;
		// Clone gives a detached copy.
		ControlUnits = controlUnits;
		AssignedCombiCount = assignedCombiCount;
		CncSoftware = cncSoftware;
		HighPerformanceAxisCount = highPerformanceAxisCount;
	}

	public ControlElectronicsValidationInput Clone()
	{
		// Keys are enum values and values are ints, so identity selectors yield a full copy.
		IDictionary<ControlUnitType, int> controlUnits = ControlUnits.CloneDictionary((ControlUnitType key) => key, (int value) => value);
		return new ControlElectronicsValidationInput(CpuOrderNumber, controlUnits, AssignedCombiCount, CncSoftware, HighPerformanceAxisCount);
	}

	public override bool Equals(object? obj)
	{
		return Equals(obj as ControlElectronicsValidationInput);
	}

	public bool Equals(ControlElectronicsValidationInput? other)
	{
		// Both strings use ordinal comparison, and a null CncSoftware matches only another null.
		return other != null && string.Equals(CpuOrderNumber, other.CpuOrderNumber) && ControlUnits.SequenceEqualSafe(other.ControlUnits) && AssignedCombiCount == other.AssignedCombiCount && string.Equals(CncSoftware, other.CncSoftware) && HighPerformanceAxisCount == other.HighPerformanceAxisCount;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(CpuOrderNumber, ControlUnits.GetEnumerableHashCode(), AssignedCombiCount, CncSoftware, HighPerformanceAxisCount);
	}
}

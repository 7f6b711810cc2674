/*
 * Checks whether the motion control technology objects configured on a device have enough
 * supporting axes, kinematics and multi-carrier components. Every count comes from
 * ConfiguredObjectCount, which asks the motion control service for the device's configured number
 * of a technology type and converts it to uint. A kinematic object needs as many axes as
 * AxisCountForKinematic reports, and every other type needs one axis per object. SuperTrak
 * shuttles and multi-carrier carriers must be covered by synchronization axes, while kinematics
 * may use positioning axes or leftover synchronization axes. Each motion interpreter needs one
 * configured kinematic.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation;

internal class TechnologyRequirementsCalculator
{
	private readonly Device _device;
	private readonly IMotionControlService _motionControlService;

	public TechnologyRequirementsCalculator(Device forDevice, IMotionControlService motionControlService)
	{
		_device = forDevice;
		_motionControlService = motionControlService;
	}

	/// <summary>
	/// Yields kinematic types first, in AllKinematicTypes order, then SuperTrak shuttles, then
	/// multi-carrier carriers, each only when at least one is configured; synchronization and
	/// positioning axes themselves are never yielded.
	/// </summary>
	public IEnumerable<string> ConfiguredTechnologiesWithAxisRequirements()
	{
		foreach (var kinematicTechnologyType in MotionControlTechnologyTypes.AllKinematicTypes)
		{
			if (ConfiguredObjectCount(kinematicTechnologyType) > 0)
				yield return kinematicTechnologyType;
		}

		if (ConfiguredObjectCount(MotionControlTechnologyTypes.SuperTrakShuttlesNumber) > 0)
			yield return MotionControlTechnologyTypes.SuperTrakShuttlesNumber;

		if (ConfiguredObjectCount(MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber) > 0)
			yield return MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber;
	}

	public AxisTechnologyRequirements UnmatchedAxisRequirements()
	{
		var configuredTechnologies = ConfiguredTechnologiesWithAxisRequirements().ToList();
		var isKinematicUsed =
			configuredTechnologies.Any(ctt => MotionControlTechnologyTypes.AllKinematicTypes.Contains(ctt));
		var isSuperTrakUsed =
			configuredTechnologies.Any(ctt => ctt == MotionControlTechnologyTypes.SuperTrakShuttlesNumber);
		var isMultiCarrierUsed =
			configuredTechnologies.Any(ctt => ctt == MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber);

		// Flags are combined with bitwise OR, e.g. a kinematic plus SuperTrak shuttles gives
		// Kinematics | SuperTrakShuttles; with nothing configured the result is None.
		AxisTechnologyRequirements result = AxisTechnologyRequirements.None;

		if (isKinematicUsed)
			result |= AxisTechnologyRequirements.Kinematics;

		if (isSuperTrakUsed)
			result |= AxisTechnologyRequirements.SuperTrakShuttles;

		if (isMultiCarrierUsed)
			result |= AxisTechnologyRequirements.MultiCarrierSystemCarriers;

		return result;
	}

	public uint RequiredAxisCountTotal()
	{
		// Example: two kinematics of a 3-axis type plus 4 shuttles need 2*3 + 4 = 10 axes.
		var requiredAxisCounts = ConfiguredTechnologiesWithAxisRequirements().Select(RequiredAxesForTechnology);
		return requiredAxisCounts.Aggregate<uint, uint>(0, (current, cnt) => current + cnt);
	}

	public uint RequiredSynchronizationAxisCount()
	{
		return
			RequiredAxesForTechnology(MotionControlTechnologyTypes.SuperTrakShuttlesNumber)
			+ RequiredAxesForTechnology(MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber);
	}

	public bool HasEnoughAxesForConfiguredTechnologies()
	{
		var requiredSyncAxes =
			RequiredAxesForTechnology(MotionControlTechnologyTypes.SuperTrakShuttlesNumber)
			+ RequiredAxesForTechnology(MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber);

		var availableSyncAxes =
			ConfiguredObjectCount(MotionControlTechnologyTypes.SynchronizationAxisNumber);

		// Synchronization axes are checked on their own first because shuttle and carrier
		// requirements must be met by them alone; e.g. 4 shuttles with only 3 synchronization axes
		// fail here even if positioning axes are spare.
		if (requiredSyncAxes > availableSyncAxes)
			return false;

		var requiredPositioningAxes = MotionControlTechnologyTypes.AllKinematicTypes.Select(RequiredAxesForTechnology)
			.Aggregate<uint, uint>(0, (total, current) => total + current);

		var availablePositioningAxes = ConfiguredObjectCount(MotionControlTechnologyTypes.PositionAxisNumber);

		// Kinematic requirements may then use surplus synchronization axes: 6 kinematic axes with
		// 5 positioning axes, plus 3 synchronization axes serving 2 shuttles, passes because 8 <=
		// 8.
		var aggregatedRequiredAxes = requiredPositioningAxes + requiredSyncAxes;
		var aggregatedAvailableAxes = availablePositioningAxes + availableSyncAxes;

		return aggregatedRequiredAxes <= aggregatedAvailableAxes;
	}

	public IEnumerable<string> ConfiguredTechnologiesWithKinematicRequirements()
	{
		if (ConfiguredObjectCount(MotionControlTechnologyTypes.MotionInterpreter) > 0)
			yield return MotionControlTechnologyTypes.MotionInterpreter;
	}

	public uint RequiredKinematicCountTotal()
	{
		return ConfiguredObjectCount(MotionControlTechnologyTypes.MotionInterpreter);
	}

	public bool HasEnoughKinematicsForConfiguredTechnologies()
	{
		// Each configured motion interpreter needs one configured kinematic, so 2 interpreters
		// with 1 kinematic fail.
		return RequiredKinematicCountTotal()
		       <= _motionControlService.TotalConfiguredKinematics(_device)
			       .AsInt();
	}

	public bool HasEnoughMultiCarrierSystemComponents(string technologyType)
	{
		// Carriers and segments pass when their count reaches RequiredMultiCarrierComponentCount:
		// 0 carriers pass while no segments exist, but once segments are configured at least 1
		// carrier is needed, and the reverse holds for segments. Any other technology type returns
		// true.
		switch (technologyType)
		{
			case MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber:
				return ConfiguredObjectCount(technologyType)
				       >= RequiredMultiCarrierComponentCount(technologyType);

			case MotionControlTechnologyTypes.MultiCarrierSystemSegmentsNumber:
				return ConfiguredObjectCount(technologyType)
				       >= RequiredMultiCarrierComponentCount(technologyType);
		}

		return true;
	}

	private uint RequiredMultiCarrierComponentCount(string multiCarrierTechnologyType)
	{
		switch (multiCarrierTechnologyType)
		{
			case MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber:
				return HasAllDependentMultiCarrierComponents(multiCarrierTechnologyType)
					? 1u
					: 0;
			case MotionControlTechnologyTypes.MultiCarrierSystemSegmentsNumber:
				return HasAllDependentMultiCarrierComponents(multiCarrierTechnologyType)
					? 1u
					: 0;
		}

		return 0;
	}

	public bool HasAllDependentMultiCarrierComponents(string multiCarrierTechnologyType)
	{
		// True when the counterpart component is configured, because carriers depend on segments
		// and segments depend on carriers; any other type returns true.
		switch (multiCarrierTechnologyType)
		{
			case MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber:
				return ConfiguredObjectCount(MotionControlTechnologyTypes.MultiCarrierSystemSegmentsNumber) !=
				       0;

			case MotionControlTechnologyTypes.MultiCarrierSystemSegmentsNumber:
				return ConfiguredObjectCount(MotionControlTechnologyTypes.MultiCarrierSystemCarriersNumber) !=
				       0;
		}

		return true;
	}

	private uint ConfiguredObjectCount(string technologyType)
	{
		var value = (uint)_motionControlService.ConfiguredAxis(_device, technologyType)
			.AsInt();
		return value;
	}

	private uint RequiredAxesForTechnology(string technologyType)
	{
		return ConfiguredObjectCount(technologyType) * RequiredAxesForSingleTechnologyObject(technologyType);
	}

	private static uint RequiredAxesForSingleTechnologyObject(string technologyType)
	{
		// Non-kinematic types, including shuttles and carriers, need exactly one axis per object.
		return !MotionControlTechnologyTypes.AllKinematicTypes.Contains(technologyType)
			? 1
			: MotionControlTechnologyTypes.AxisCountForKinematic(technologyType);
	}
}

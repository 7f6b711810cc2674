namespace Siemens.Dalrilin.CPD.Product.Reporting;

using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;

/// <summary>
/// Helper methods for the report provider
/// </summary>
internal static class CpdReportProviderHelper
{
	/// <summary>
	/// Method to check if there are any objects available in project for reporting
	/// </summary>
	/// <param name="sources">The list of selected groups and devices</param>
	/// <returns> True if there are objects available in project for reporting</returns>
	internal static bool DoObjectsForReportingExistsInProject(IEnumerable<IReadOnlyAccessor> sources)
	{
		// Electrical loads are only looked for inside load feeder groups, so a load selected
		// outside such a group does not count here.
		var electricalLoadsExistInProject = GetElectricLoads(GetLoadFeederGroups(sources)).Any();
		var infeedsExistInProject = GetInfeeds(sources).Any();

		// Either kind of object is enough; an empty or null selection yields false.
		return infeedsExistInProject || electricalLoadsExistInProject;
	}

	/// <summary>
	/// Method to collect all electrical load devices in the project
	/// </summary>
	/// <param name="sources">Collection of groups</param>
	/// <returns>List of <see cref="IReadOnlyDevice"/></returns>
	internal static List<IReadOnlyDevice> GetElectricLoads(IEnumerable<IReadOnlyGroup> sources)
	{
		var onlyElectricalLoads = new List<IReadOnlyDevice>();

		foreach (var group in sources)
		{
			// IEC loads of a group come before its UL loads, so the result is not in selection
			// order across types.
			onlyElectricalLoads.AddRange(group.GetDevices().Where(d => ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType(d)));
			onlyElectricalLoads.AddRange(group.GetDevices().Where(d => ElectricalLoadUlDeviceType.IsElectricalLoadUlDeviceType(d)));
		}

		return onlyElectricalLoads;
	}

	/// <summary>
	/// Method to collect all Load Feeders in the project
	/// </summary>
	/// <param name="sources">IReadOnlyAccessor from the selection</param>
	/// <returns>List of <see cref="IReadOnlyExtensibleGroup"/></returns>
	internal static List<IReadOnlyExtensibleGroup> GetLoadFeederGroups(IEnumerable<IReadOnlyAccessor> sources)
	{
		// Null or empty input returns an empty list instead of throwing, which lets callers chain
		// into GetElectricLoads.
		if (sources == null || sources.Any() == false)
		{
			return [];
		}

		List<IReadOnlyExtensibleGroup> loadFeeders = [];

		foreach (var source in sources)
		{
			// Plain groups are passed on; whether a group is a load feeder is decided in
			// AddToListIfNotExist.
			if (source is IReadOnlyGroup group)
			{
				AddToListIfNotExist(loadFeeders, group);
			}
		}

		return loadFeeders;
	}

	/// <summary>
	/// Method to collect all infeeds in the project
	/// </summary>
	/// <param name="sources">IReadOnlyAccessor from the selection</param>
	/// <returns>List of <see cref="IReadOnlyExtensibleGroup"/></returns>
	internal static List<IReadOnlyExtensibleGroup> GetInfeeds(IEnumerable<IReadOnlyAccessor> sources)
	{
		if (sources == null || sources.Any() == false)
		{
			return [];
		}

		List<IReadOnlyExtensibleGroup> infeeds = [];

		foreach (var source in sources)
		{
			// Devices and other accessors that are not extensible groups are skipped.
			if (source is not IReadOnlyExtensibleGroup group)
			{
				continue;
			}

			// Only IEC and UL infeed group types are kept; duplicates in the selection are not
			// removed here.
			if (group.Type is not InfeedIecExtensibleGroupType and not InfeedUlExtensibleGroupType)
			{
				continue;
			}

			infeeds.Add(group);
		}

		return infeeds;
	}

	/// <summary>
	/// Method to check if the group is a Load Feeder, then add it to the given list of "loadFeeders"
	/// </summary>
	/// <param name="loadFeeders">List of Load Feeders</param>
	/// <param name="group">The group which should be added to the list of Load Feeders, if it is a Load Feeder</param>
	internal static void AddToListIfNotExist(List<IReadOnlyExtensibleGroup> loadFeeders, IReadOnlyGroup group)
	{
		// Groups that are neither IEC nor UL load feeders are ignored silently.
		if (LoadFeederIecExtensibleGroupType.IsLoadFeederGroup(group) || LoadFeederUlExtensibleGroupType.IsLoadFeederGroup(group))
		{
			// Keeps each load feeder once when the same group is selected twice, so its loads are
			// not reported twice.
			if (loadFeeders.Contains(group) == false)
			{
				loadFeeders.Add(group as IReadOnlyExtensibleGroup);
			}
		}
	}
}

/*
 * Detects device name clashes between two solution graphs, reading devices through
 * GetIdentifiables<Device>. One method reports whether any name is shared; another yields the
 * device type ids whose clash count equals the number of imported devices of that type.
 */
namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;

public static class ConflictHelper
{
    /// <summary>
    /// Key of the conflict page's string option, registered by ImportConfiguratorFactory.
    /// </summary>
    public const string ConflictRepairOptionKey = "ConflictRepairOption";

    public static bool HasConflictingNamesWith(this ISolutionGraph solutionGraph, ISolutionGraph importedGraph)
    {
        HashSet<string> currentDeviceNames = solutionGraph.GetDeviceNameHashSet();
        HashSet<string> importedGraphNames = importedGraph.GetDeviceNameHashSet();

        // Any matching pair gives true; an empty graph on either side yields an empty set and so
        // false.
        return currentDeviceNames.Any(graphName => importedGraphNames.Any(importedGraphName => graphName == importedGraphName));
    }

    public static IEnumerable<string> GetConflictingDeviceTypes(this ISolutionGraph solutionGraph, ISolutionGraph importedGraph)
    {
        var graphDevices = solutionGraph.GetIdentifiables<Device>();
        var importedDevices = importedGraph.GetIdentifiables<Device>().ToList();

        var groupedConflicts = graphDevices
            .SelectMany(
                device => importedDevices,
                (device, importedDevice) => new
                {
                    device, importedDevice
                })
            .Where(d => d.device.Name == d.importedDevice.Name)
            .Select(d => d.device)
            .ToList()
            .GroupBy(p => p.DeviceTypeId);

        foreach (var groupedConflict in groupedConflicts)
        {
            // Example: current A and B of type T match imported A and B, giving 2 entries, and
            // there are 2 imported T devices, so T is yielded; an extra imported T named C makes 3
            // against 2, so T is skipped.
            if (importedDevices.Count(p => p.DeviceTypeId == groupedConflict.Key) == groupedConflict.Count())
            {
                yield return groupedConflict.Key;
            }
        }
    }

    private static HashSet<string> GetDeviceNameHashSet(this ISolutionGraph solutionGraph)
    {
        var graphDevices = solutionGraph.GetIdentifiables<Device>().ToList();
        return
            graphDevices.Any()
                ? graphDevices.Select(p => p.Name).ToHashSet()
                : new HashSet<string>();
    }

    public static bool HasConflicts(Device device, ISolutionGraph solutionGraph) => solutionGraph.GetIdentifiables<Device>().Any(p => p.Name == device.Name);
}

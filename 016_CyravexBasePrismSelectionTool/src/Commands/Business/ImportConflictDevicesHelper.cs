// ImportConflictDevicesHelper: the devices of the solution that an imported project clashes with, by device name (the
// counterpart of the import command's local check; missing from the first commit).
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public static class ImportConflictDevicesHelper
{
    /// <summary>The devices of <paramref name="globalGraph" /> that have the name of a device in <paramref name="localGraph" /> (ordinal).</summary>
    public static IEnumerable<Device> GetConflictingDevicesGlobal(ISolutionGraph globalGraph, ISolutionGraph localGraph)
    {
        var localNames = new HashSet<string>(localGraph.GetIdentifiables<Device>().Select(device => device.Name), StringComparer.Ordinal);
        return globalGraph.GetIdentifiables<Device>().Where(device => device.Name != null && localNames.Contains(device.Name)).ToList();
    }
}

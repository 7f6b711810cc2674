/*
 * Picks the device type ids to leave out of an import, based on the conflict repair option.
 */
namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;

internal static class ConflictPageHelper
{
    /// <summary>
    /// Empty unless the option is the no-import value and a name clashes; the type ids come from
    /// graph's devices.
    /// </summary>
    public static IEnumerable<string> GetDevicesNotToBeImported(IGraph model, ISolutionGraph localSolutionGraph, ISolutionGraph graph) => StructureHelper.GetConflictRepairOption(model).Value != "TiaPortal.ImportConfigurator.ConflictPage.NoImport" || !graph.HasConflictingNamesWith(localSolutionGraph)
            ? Enumerable.Empty<string>()
            : graph.GetConflictingDeviceTypes(localSolutionGraph);
}

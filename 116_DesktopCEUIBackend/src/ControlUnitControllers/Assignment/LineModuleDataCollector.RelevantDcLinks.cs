// The DC links whose line modules 116's line module collector reads (missing from the first commit; written like AxisDataCollector.GetRelevantAxes).
using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.Assignment
{
    internal sealed partial class LineModuleDataCollector
    {
        /// <summary>
        /// The DC links in the scope of the unit's control electronics group first, then the DC links
        /// of line modules assigned to the unit out of that scope.
        /// </summary>
        private IEnumerable<(IReadOnlyDCLink dcLink, bool isInScope)> GetRelevantDcLinks()
        {
            if (TryGetControlElectronicsGroup(out var ceGroup) == false)
            {
                yield break;
            }

            var dcLinksInScope = _project.GetDCLinksInGroup(ceGroup.ParentId).ToArray();
            var inScopeIds = dcLinksInScope.Select(x => x.Id).ToHashSet();

            foreach (var dcLink in dcLinksInScope)
            {
                yield return (dcLink, true);
            }

            var outOfScopeButAssigned = _controlUnit.GetLineModulePropertyContainers()
                .Select(x => _project.GetDCLinkByDevice(x.ItemId))
                .Where(x => x is not null && !inScopeIds.Contains(x.Id))
                .GroupBy(x => x.Id)
                .Select(g => g.First());

            foreach (var dcLink in outOfScopeButAssigned)
            {
                yield return (dcLink, false);
            }
        }
    }
}

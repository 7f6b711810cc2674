/*
 * Writes each newly created IEC or UL infeed group's position in the main circuit view onto the
 * group after a graph change. OnNewInfeedCreation scans the change set's created groups. For each
 * matching group it takes a writer and stores the position that CpdDataProvider reports.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed;

#region Start
internal class InfeedPostionUpdateInMcv
{
        internal ICpdDataProvider CpdDataProvider { get; set; }
        public void OnNewInfeedCreation(Cyravex.Plugin.IGraph graph, GraphChangeSet changes)
        {
            if (!changes.CreatedGroups.Any())
                return;
            foreach (var createdGroup in changes.CreatedGroups)
            {
                if (createdGroup is IReadOnlyExtensibleGroup eg &&
                    (eg.Type is InfeedIecExtensibleGroupType || eg.Type is InfeedUlExtensibleGroupType))
                {
                    IGroup writer = graph.GetWriter(createdGroup);
                    // A group whose InfeedGroupId property already equals its own Id is skipped,
                    // so its stored position stays as it is.
                    if (writer.GetProperty(SldConstants.InfeedGroupId) != createdGroup.Id)
                    {
                        var infeedPostionInMainCircuitView = CpdDataProvider?.GetInfeedGroupPositionInMainCircuitView(writer);
                        // With no provider set, or a null position, the interpolated fallback
                        // becomes the string "-1,-1".
                        writer.SetProperty(SldConstants.InfeedPostionInMcv, infeedPostionInMainCircuitView ?? $"{-1},{-1}");
                    }
                }
            }
        }
}
#endregion

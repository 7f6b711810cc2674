using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules;

/// <summary>
/// After a motor module is deleted, resets the type of construction on the DC link axis connection
/// to side by side.
/// </summary>
public class UpdateTypeOfConstructionOnMotorModuleDeletionRule : IGraphManipulationRule
{
    public string Name => nameof(UpdateTypeOfConstructionOnMotorModuleDeletionRule);

    public void Then(IGraph? graph, GraphChangeSet? changeSet)
    {
        var groupsWhereMotorModuleDeleted = changeSet.GetGroupIdsWithRemovedDeviceIds(MotorModuleDeviceType.SizerDeviceTypeId)
            .Select(x => graph.GetExtensibleGroup(x.Item1));
        foreach (var group in groupsWhereMotorModuleDeleted)
        {
            // A missing group is skipped, so later groups in the same change set are still
            // updated.
            if (group is null)
            {
                continue;
            }

            var logicalConnections = new LogicalConnectionWrapper(group, LogicalConnectionGuids.DcLinkAxisConnection).GetConnections();
            // A group without a DC link axis connection is also skipped, and the remaining
            // groups are still processed.
            if (!logicalConnections.Any())
            {
                continue;
            }

            // Only the first connection of the group is updated, even when there are several.
            logicalConnections.First().StoreEnum("DCLinkTypeOfConstruction", TypeOfConstruction.Booksize);
        }
    }

    public bool When(GraphChangeSet? changeSet)
    {
        return changeSet != null && changeSet.GetGroupIdsWithRemovedDeviceIds(MotorModuleDeviceType.SizerDeviceTypeId).Any();
    }
}

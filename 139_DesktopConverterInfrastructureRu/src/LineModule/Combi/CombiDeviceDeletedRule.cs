using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Converter.Infrastructure.Rules.LineModule.Combi;

/// <summary>
///     The purpose of this rule is, that the motor module is restored to the original motor module state
///     if a combi device is deleted and the axes are assigned to a motor module
/// </summary>
public class CombiDeviceDeletedRule : IGraphManipulationRule
{
    private readonly INameService _nameService;

    public CombiDeviceDeletedRule(INameService nameService)
    {
        _nameService = nameService;
    }

    /// <inheritdoc />
    public string Name => "CombiDeviceDeletedRule";

    /// <inheritdoc />
    public bool When(GraphChangeSet changeSet)
    {
        // Both a line module removal and a removed combi axis assignment connection must be in the
        // same change set; either alone does not trigger the restore.
        return changeSet is not null && changeSet.IsDeviceRemoved(LineModuleDeviceType.SizerDeviceTypeId)
                                   && changeSet.IsLogicalConnectionRemoved(LogicalConnectionGuids
                                                                               .LineModuleCombiAxisAssignmentConnection);
    }

    /// <inheritdoc />
    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        // Every removed assignment connection is restored, including ones whose axes belong to
        // other removed line modules in the same change set.
        var removedAssignedAxes = changeSet.RemovedLogicalConnections
                                           .Where(x => x.ConnectionTypeId == LogicalConnectionGuids
                                                      .LineModuleCombiAxisAssignmentConnection);
        foreach (var lc in removedAssignedAxes)
            CommonMotorModuleRuleHelper.RestoreOriginalMotorModule(graph, lc, _nameService);
    }
}

/*
 * Marks a DC link as needing a 24 V reset when a parallel line module is set and 24 V consumers
 * are grouped there. Nothing is written when the change is null, the project has no such DC link,
 * or no group qualifies.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;

namespace Desktop.Converter.PlugIn.Types.GraphChangeHandlers.LineModule;

public class Set24VToResetStateOnParallelLineModuleChange : IGraphChangeHandler<ParallelLineModuleSet>
{
    private readonly IProject _project;

    public Set24VToResetStateOnParallelLineModuleChange(IProject project)
    {
        _project = project;
    }

    public void Handle(ParallelLineModuleSet graphChange)
    {
        if (graphChange is null)
        {
            return;
        }

        var dcLink = _project.GetDCLinkById(graphChange.DcLink.Id);
        if (dcLink == null)
        {
            return;
        }

        var isDcLinkConsumerGroupAvailable = dcLink.Get24VConsumerGroups().Any();
        // A control supply module counts only if its 24 V consumer group holds more than one
        // consumer; a missing module group gives false.
        var isCsmConsumerGroupAvailable = dcLink.GetControlSupplyModuleGroup()?.GetControlSupplyModules()?.Select(csmAdapter => csmAdapter.Get24VConsumerGroup())
            .Any(group => group.ConsumerIds.Length > 1) ?? false;

        if (!isDcLinkConsumerGroupAvailable && !isCsmConsumerGroupAvailable)
        {
            return;
        }

        // The flag is written to the DC link group in the change's graph, and this handler only
        // ever sets it to true.
        graphChange.Graph.GetWriter(graphChange.DcLink).StoreBool("Is24VResetNecessary", true);
    }
}

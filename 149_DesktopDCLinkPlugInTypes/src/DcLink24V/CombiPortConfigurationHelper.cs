using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using System.Collections.Generic;
using System.Linq;
using IReadOnlyAccessor = Cyravex.Plugin.IReadOnlyAccessor;
using IReadOnlyPropertyContainer = Cyravex.Plugin.IReadOnlyPropertyContainer;
using IArticleContainer = Cyravex.Plugin.IArticleContainer;
using IGraph = Cyravex.Plugin.IGraph;
using IExtensibleGroup = Cyravex.Plugin.IExtensibleGroup;
using IGroup = Cyravex.Plugin.IGroup;
using IDevice = Cyravex.Plugin.IDevice;
using IReadOnlyDevice = Cyravex.Plugin.IReadOnlyDevice;
using IReadOnlyArticleContainer = Cyravex.Plugin.IReadOnlyArticleContainer;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

/// <summary>
/// Various helper functions regarding the 24V connections for combi devices.
/// </summary>
public static class CombiPortConfigurationHelper
{
    /// <summary>
    /// Will create a configuration in the 24V view in tst for combi related stuff.
    /// </summary>
    /// <param name="graph">The correlating graph.</param>
    /// <param name="dcLink">The correlating dc link.</param>
    /// <param name="lineModuleContainerId">The correlating line module container.</param>
    /// <param name="connectedAxes">Connected Axes with slot type.</param>
    public static void CreateConfigurationInTst24VView(IGraph graph, IExtensibleGroup dcLink, string lineModuleContainerId, CombiAxisType[] connectedAxes)
    {
        // Single throws unless the DC link holds exactly one 24V device.
        var dcLink24V = dcLink.GetDevices().Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString());

        // ConsumerConfig:
        // First basic consumers and internal axis
        var connectableIds = connectedAxes.Where(x => x.Type.IsInternal()).Select(x => x.AxisId)
            .Prepend(lineModuleContainerId);
        // Connect these devices to a new consumer group in the 24V view.
        CreateConfigurationForCombi(graph, dcLink24V, connectableIds, isExternal: false);

        // Second external axis
        var brakingModuleTarget = dcLink.GetContainers()
            .Where(x => x.ContainerType == "BrakingModule")
            .Where(x => x.RestoreEnum<TypeOfConstruction>("BrakingModuleType") is { } typeOfConstruction && typeOfConstruction.IsBooksize())
            .FirstOrDefault();

        // Only the master axis of each expansion is connected, and a booksize braking module joins
        // the external group.
        var connectableExternalIds = connectedAxes.Where(x => x.Type.IsExpansion() && x.IsMaster).Select(x => x.AxisId);
        if (brakingModuleTarget != null)
        {
            connectableExternalIds = connectableExternalIds.Append(brakingModuleTarget.Id);
        }
        
        // The external consumer group is created only if something is connected, whereas the
        // internal group always exists because it includes the line module.
        if (connectableExternalIds.Any())
        {
            CreateConfigurationForCombi(graph, dcLink24V, connectableExternalIds, isExternal: true);
        }
    }

    /// <summary>
    /// Will create a configuration in the 24V view in tst for combi related stuff.
    /// </summary>
    /// <param name="graph">The correlating graph.</param>
    /// <param name="dcLink24V">The correlating device.</param>
    /// <param name="connectableIds">The container ids that should be connected.</param>
    /// <param name="isExternal">Is the connection an external combi connection (e.g. external braking module or external axis)</param>
    private static void CreateConfigurationForCombi(IGraph graph, IDevice dcLink24V, IEnumerable<string> connectableIds, bool isExternal)
    {
        // Connect these devices to a new consumer group in the 24V view.
        (IArticleContainer newConsumerContainer, LogicalConnectionWrapper logicalConnectionWrapper) = PortConfigurationHelpers.CreateConsumerGroup(dcLink24V);
        // The external marker is stored only when true; internal groups carry no IsCombiExternal
        // property at all.
        if (isExternal)
        {
            newConsumerContainer.StoreBool("IsCombiExternal", isExternal);
        }
        
        foreach (string id in connectableIds)
        {
            logicalConnectionWrapper.Connect(graph, id, PortConfigurationHelpers.SetConnectionParameters(null));
        }

        // The port is created after all connections so it reflects the complete consumer list.
        PortConfigurationHelpers.CreatePort(newConsumerContainer);
    }
}

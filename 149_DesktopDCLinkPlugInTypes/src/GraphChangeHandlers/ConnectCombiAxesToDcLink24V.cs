/*
 * Rebuilds the 24 V port configuration of a DC link when a combi line module's base type changes.
 * Handle leaves the graph untouched unless the new combi is a combi construction and keeps the
 * current combi's construction type. Otherwise it clears every existing terminal adapter
 * configuration and the Aim24V and Vsm24V containers. It then rebuilds the configuration through
 * CombiPortConfigurationHelper, anchored on the line module container and fed with the connected
 * axes.
 */
using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using System.Diagnostics.CodeAnalysis;

namespace Desktop.DCLink.PlugIn.Types.GraphChangeHandlers;

[SuppressMessage("Major Bug", "S3240", Justification = "Handler caused by usecase! No methods depending on this class!")]
public sealed class ConnectCombiAxesToDcLink24V : IGraphChangeHandler<CombiBaseTypeChanged>
{
    public void Handle(CombiBaseTypeChanged graphChange)
    {
        // Exits when the construction type would change (a null NewCombi against an existing
        // current combi also counts), or when there is neither a new combi nor any connected axis.
        // It also exits when the new type is missing or not a combi.
        if ((graphChange.CurrentCombi != null
             && graphChange.NewCombi?.TypeOfConstruction != graphChange.CurrentCombi.TypeOfConstruction)
            || (graphChange.NewCombi is null && graphChange.ConnectedAxes.Length == 0)
            || graphChange.NewCombi?.TypeOfConstruction.IsCombi() is not true)
        {
            return;
        }

        var dcLinkWriter = graphChange.Graph.GetWriter(graphChange.DcLink);

        //Remove existing port configuration
        dcLinkWriter.RemoveAllTerminalAdapterConfigurations();
        RemoveAimAndVsmContainers(dcLinkWriter);

        // First throws if the DC link has no line module device, or that device has no
        // "LineModule" container; the helper needs this container id.
        var interfaceModuleDeviceId = dcLinkWriter
            .GetDevices()
            .First(x => x.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString())
            .GetContainers()
            .First(x => x.ContainerType == "LineModule")
            .Id;

        CombiPortConfigurationHelper.CreateConfigurationInTst24VView(graphChange.Graph, dcLinkWriter,
            interfaceModuleDeviceId, graphChange.ConnectedAxes);
    }

    /// <summary>
    /// Aim and Vsm containers must always be removed if this method is called.
    /// Otherwise we will get duplications of aim and vsm
    /// </summary>
    public void RemoveAimAndVsmContainers(IExtensibleGroup dcLink)
    {
        // Single throws unless exactly one 24 V DC link device exists in the group. All containers
        // of either type are removed in one call, so duplicates are cleared too.
        var dcLink24VDevice = dcLink.GetDevices().Single(x => x.IsDcLink24V());
        IReadOnlyArticleContainer[] otherContainers = dcLink24VDevice.GetContainers()
            .Where(x => x.ContainerType is "Aim24V" or "Vsm24V").ToArray();
        dcLink24VDevice.Remove(otherContainers);
    }
}

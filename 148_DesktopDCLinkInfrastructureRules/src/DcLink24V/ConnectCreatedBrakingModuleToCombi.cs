/*
 * Links each newly created braking module in a DC link to that link's external combi consumer
 * group, if there is one. When fires only if braking module containers were created and no DC link
 * group was removed in the same change set. Then walks the created braking modules, finds the 24V
 * device in each module's group and the consumer-group container flagged IsCombiExternal, and
 * connects that container to the module over the 24V terminal adapter connection type.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

/// <summary>
/// If a BrakingModule is placed in the DC link, connect to combi when available
/// </summary>
public sealed class ConnectCreatedBrakingModuleToCombi : IGraphManipulationRule
{
    public string Name => "ConnectCreatedBrakingModuleToCombi";
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet is null) return false;
        
        return !changeSet.IsExtensibleGroupRemoved<DcLinkGroupType>()
               && changeSet.AreArticleContainersCreated("BrakingModule");
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        var createdBrakingModules = changeSet.CreatedArticleContainers.Where(x => x.ContainerType == "BrakingModule");

        // ToArray takes a fixed list of the created modules before Connect starts changing the
        // graph inside the loop.
        foreach (var brakingModule in createdBrakingModules.ToArray())
        {
            var dcLinkGroupOfBrakingModule = brakingModule.GetGroup().Id;
            
            // Single throws unless the group holds exactly one 24V device; SingleOrDefault gives
            // null when no consumer group is flagged as external combi and throws when two are.
            var combiArticleContainer =
                graph.GetExtensibleGroup(dcLinkGroupOfBrakingModule)
                    .GetDevices().Single(x => x.DeviceType.DeviceTypeId == Guids4Plugin.DcLink24VDeviceTypeId.ToString())
                    .GetContainers().Where(x => x.ContainerType == "DcLink24VConsumerGroup")
                    .SingleOrDefault(x => x.RestoreBool("IsCombiExternal") == true);

            // With no combi container, the braking module is left unconnected.
            if (combiArticleContainer is not null)
            {
                var combiSource = new LogicalConnectionWrapper(combiArticleContainer,
                    LogicalConnectionGuids.DcLink24VTerminalAdapters);

                combiSource.Connect(graph, brakingModule.Id);
            }
        }
    }
}

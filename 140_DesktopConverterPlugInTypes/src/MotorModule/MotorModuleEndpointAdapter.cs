/*
 * Builds DRIVE-CLiQ endpoints for motor module devices. GetEndpoints yields at most one endpoint,
 * and only for a master module. The endpoint is built from the module's restored article config
 * and its project path, plus the connected axis name for combi modules. If the config container or
 * primary product article is missing, no endpoint is yielded. The injected project is used only
 * for that combi axis lookup.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public sealed class MotorModuleEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, IMotorModuleEndpointAdapter
{
    private readonly IReadOnlyProject _project;

    public MotorModuleEndpointAdapter(IReadOnlyProject project)
    {
        _project = project;
    }

    protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor)
    {
        if (!MotorModuleArticleHelper.IsMaster(accessor))
        {
            yield break;
        }

        var endpoint = CreateMotorModuleEndpoint(accessor);
        if (endpoint is not null)
        {
            yield return endpoint;
        }
    }

    private DriveCliqEndpoint? CreateMotorModuleEndpoint(IReadOnlyDevice motorModule)
    {
        // Restores the device's stored article configuration so that its containers, articles and
        // properties can be read below.
        var simpleAccessor = new ArticleConfig("MotorModule");
        simpleAccessor.Restore(motorModule);

        var store = simpleAccessor.Config.FirstOrDefault(x => x.ContainerType == "MotorModule");
        if (store is null)
        {
            return null;
        }

        var moduleArticle = store.Articles.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct);
        if (moduleArticle is null)
        {
            return null;
        }

        var moduleType = store.Properties.SubType.As<MotorModuleType>().Value;
        var projectPath = ProjectPathHelper.GetProjectPath(motorModule.GetGroup(), motorModule.GetName());
        // Overwrites the second-to-last path entry, so both ParentName and FullName show the
        // adjusted parent. For a path ending [P, M], P becomes "G / X" when the combi module in
        // group G is connected to axis X, and plain G otherwise. The path needs at least two
        // entries.
        projectPath[^2] = GetParentName(motorModule, moduleType);

        return new DriveCliqEndpoint
        {
            Id = store.Id,
            EndpointName = projectPath[^1],
            ParentName = projectPath[^2],
            FullName = string.Join(" > ", projectPath),
            EndpointDevice = moduleType.ToEndpointDevice(),
            OrderNumber = moduleArticle.OrderNumber,
            GroupingInfo = new EndpointGroupingInfo(motorModule.GetGroup().Id, EndpointGroupType.Axis),
            State = EndpointState.Complete
        };
    }

    private string GetParentName(IReadOnlyDevice motorModule, MotorModuleType type)
    {
        var groupName = motorModule.GetGroup().GetName();
        // Only combi modules get the axis suffix. Without a connected device id, the plain group
        // name is returned.
        if (type == MotorModuleType.Combi)
        {
            var axisId = _project.GetConnectedDeviceId(motorModule.Id);
            if (axisId is not null)
            {
                var axis = _project.GetAxisByDevice(axisId);
                return groupName + " / " + axis.Name;
            }
        }
        return groupName;
    }
}

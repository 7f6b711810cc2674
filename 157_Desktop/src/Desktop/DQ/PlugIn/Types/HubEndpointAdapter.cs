/*
 * Turns the hubs stored in a device's hub configuration into DriveCliq endpoints, one per hub
 * entry, with name, parent and full path taken from the project path. Because the method yields,
 * the configuration is restored from the device only when the sequence is enumerated, and again on
 * each enumeration.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Desktop.Common.PlugIn.Types;
using Desktop.DQ.PlugIn.Types.Article;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.Infrastructure.Adapter.Interfaces;


namespace Desktop.DQ.PlugIn.Types;

public sealed class HubEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, IHubEndpointAdapter
{
    protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor) => CreateHubEndpoints(accessor);

    private static IEnumerable<DriveCliqEndpoint> CreateHubEndpoints(IReadOnlyDevice device)
    {
        var config = new DriveCliqHubConfig();
        config.Restore(device);
        foreach (var hubWithProps in config.Config)
        {
            // The last path segment is the endpoint name and the one before it the parent. For
            // example, the path A, B, C gives EndpointName C, ParentName B and FullName "A > B >
            // C".
            var pathArray = ProjectPathHelper.GetProjectPath(device.GetGroup(),
                device.GetName(), hubWithProps.Properties.Name);
            var deviceType = hubWithProps.Properties.SubType.As<DriveCliqHubType>().Value;
            // A hub entry that carries no articles yields an empty order number.
            var orderNo = hubWithProps.Articles.FirstOrDefault()?.OrderNumber ?? string.Empty;
            var creationTime = ((DriveCliqHubProperties)hubWithProps.Properties).CreationTime;
            
            // Every hub endpoint is reported with the state Complete.
            yield return new DriveCliqEndpoint
            {
                Id = hubWithProps.Id,
                EndpointName = pathArray[^1],
                ParentName = pathArray[^2],
                FullName = string.Join(" > ", pathArray),
                EndpointDevice = deviceType.ToEndpointDevice(),
                OrderNumber = orderNo,
                CreationTime = creationTime,
                State = EndpointState.Complete,
            };
        }
    }
}

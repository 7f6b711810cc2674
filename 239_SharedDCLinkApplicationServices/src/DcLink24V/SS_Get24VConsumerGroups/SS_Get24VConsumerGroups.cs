/*
 * Wraps the consumer group retrieval job as a service, giving the base low task priority and a
 * request cache size of five.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

public sealed class SS_Get24VConsumerGroups : ServiceBaseEx<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>
{
    /// <summary>
    /// The constant is private, so changing it affects only this service.
    /// </summary>
    private const int RequestCacheSize = 5;

    public SS_Get24VConsumerGroups(
        IServiceJobEx<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Low, RequestCacheSize) { }
}

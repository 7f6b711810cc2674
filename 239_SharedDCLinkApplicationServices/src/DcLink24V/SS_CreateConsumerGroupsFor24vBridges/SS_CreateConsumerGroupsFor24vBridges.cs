/*
 * Exposes the 24 V bridge grouping job as a service. The injected job is handed to the base with
 * low task priority and a cache size of five.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_CreateConsumerGroupsFor24vBridges;

public sealed class SS_CreateConsumerGroupsFor24VBridges : ServiceBaseEx<CreateConsumerGroupsFor24VBridgesInput, CreateConsumerGroupsFor24VBridgesResult>
{
    /// <summary>
    /// Passed to the base as its cache size.
    /// </summary>
    private const uint CacheSize = 5;

    public SS_CreateConsumerGroupsFor24VBridges(
        IServiceJobEx<CreateConsumerGroupsFor24VBridgesInput, CreateConsumerGroupsFor24VBridgesResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Low, CacheSize) { }
}

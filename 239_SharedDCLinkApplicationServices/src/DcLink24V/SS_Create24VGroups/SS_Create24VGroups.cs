/*
 * Wires the 24 V group creation job into the shared service base. It passes the job and
 * infrastructure on together with low task priority and a request cache size of five.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Create24VGroups;

/// <summary>
/// Service that runs <see cref="Create24VGroupsServiceJob"/> on the scheduler, like its 24 V siblings.
/// </summary>
public sealed class SS_Create24VGroups : ServiceBaseEx<Create24VGroupsInput, Create24VGroupsResult>
{
    /// <summary>
    /// Handed to the base constructor as its request cache size.
    /// </summary>
    private const int RequestCacheSize = 5;

    public SS_Create24VGroups(
        IServiceJobEx<Create24VGroupsInput, Create24VGroupsResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Low, RequestCacheSize) { }
}

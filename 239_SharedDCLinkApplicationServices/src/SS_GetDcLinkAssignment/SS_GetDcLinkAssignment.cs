/*
 * Exposes the DC link assignment calculation as a service. The constructor passes the injected job
 * and infrastructure to ServiceBaseEx, with high task priority and a request cache size of ten.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment;

public sealed class SS_GetDcLinkAssignment : ServiceBaseEx<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult>
{
    private const int RequestCacheSize = 10;

    public SS_GetDcLinkAssignment(
        IServiceJobEx<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.High, RequestCacheSize)
    {
    }
}

/*
 * Exposes the reassignment-target job as a service that runs at high task priority with a request
 * cache size of 10, handing the job and infrastructure straight to the base class.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.SS_GetReassignmentTargets;

public sealed class SS_GetReassignmentTargets : ServiceBaseEx<GetReassignmentTargetsInput, GetReassignmentTargetsResult>
{
    private const int MaxRequestCacheSize = 10;
        
    public SS_GetReassignmentTargets(IServiceJobEx<GetReassignmentTargetsInput, GetReassignmentTargetsResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestCacheSize)
    {
    }
}

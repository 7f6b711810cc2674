/*
 * Runs the assignment job as a service at normal task priority, with a request cache of at most
 * ten entries handed to the ServiceBaseEx base.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.SS_Assignment;

public sealed class SS_Assignment(IServiceJobEx<AssignmentInput, AssignmentResult> serviceJob,
    IServiceInfrastructure serviceInfrastructure)
    : ServiceBaseEx<AssignmentInput, AssignmentResult>(serviceJob, serviceInfrastructure,
        taskPriority: TaskPriority.Normal, maxRequestCacheSize: MaxRequestCacheSize)
{
    private const int MaxRequestCacheSize = 10;
}

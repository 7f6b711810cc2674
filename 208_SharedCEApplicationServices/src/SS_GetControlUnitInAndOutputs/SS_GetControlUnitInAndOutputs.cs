/*
 * Runs the control unit input and output job as a service at normal task priority. Its request
 * cache is capped at MaxRequestTableSize, and unlike the other two services the class is not
 * sealed.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;

public class SS_GetControlUnitInAndOutputs(
    IServiceJobEx<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult> serviceJob,
    IServiceInfrastructure serviceInfrastructure)
    : ServiceBaseEx<GetControlUnitInAndOutputsInput, GetControlUnitInAndOutputsResult>(serviceJob,
        serviceInfrastructure, taskPriority: TaskPriority.Normal, maxRequestCacheSize: MaxRequestTableSize)
{
    private const int MaxRequestTableSize = 10;
}

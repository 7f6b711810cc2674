/*
 * Exposes the axis frequency limit validation job as a service that runs at normal task priority
 * with a request table size of 25, handing the job and infrastructure straight to the base class.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;

public sealed class VS_AxisFrequencyLimitValidation : ServiceBaseEx<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult>
{
    private const int MaxRequestTableSize = 25;
    
    public VS_AxisFrequencyLimitValidation(IServiceJobEx<AxisFrequencyLimitValidationInput, AxisFrequencyLimitValidationResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
    }
}

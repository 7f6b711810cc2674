/*
 * Exposes cross-control-unit validation as a service by handing the injected job, the
 * infrastructure, normal task priority and a request table size of 25 to ServiceBaseEx. The class
 * adds nothing beyond these constructor arguments.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;

public sealed class VS_CrossControlUnitValidation : ServiceBaseEx<CrossControlUnitValidationInput, CrossControlUnitValidationResult>
{
    private const int MaxRequestTableSize = 25;

    /// <summary>
    /// Creates a new service.
    /// </summary>
    /// <param name="serviceJob">Service job for cross-control unit validation.</param>
    /// <param name="serviceInfrastructure">Service infrastructure.</param>
    public VS_CrossControlUnitValidation(IServiceJobEx<CrossControlUnitValidationInput, CrossControlUnitValidationResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    { }
}

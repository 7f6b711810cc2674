/*
 * Exposes safety licence validation as a service by passing the injected job, the infrastructure,
 * normal task priority and a request table size of 25 to ServiceBaseEx. The class adds only these
 * constructor arguments.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;

public class VS_SafetyLicenceValidation : ServiceBaseEx<SafetyLicenceValidationInput, SafetyLicenceValidationResult>
{
    private const int MaxRequestTableSize = 25;

    public VS_SafetyLicenceValidation(IServiceJobEx<SafetyLicenceValidationInput, SafetyLicenceValidationResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    { }
}

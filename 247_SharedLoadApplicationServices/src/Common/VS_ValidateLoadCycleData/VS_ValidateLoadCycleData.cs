/*
 * Exposes load-cycle validation as a service. It hands the injected job to the base class with
 * high task priority and a limit of 5, given as a literal.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData
{
    public class VS_ValidateLoadCycleData : ServiceBaseEx<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>
    {
        public VS_ValidateLoadCycleData(IServiceJobEx<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : 
            base(serviceJob, serviceInfrastructure, TaskPriority.High, 5)
        {
        }
    }
}

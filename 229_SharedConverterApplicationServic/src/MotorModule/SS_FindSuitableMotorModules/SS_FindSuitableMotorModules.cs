/*
 * Exposes the motor module search as a service. It passes the injected job, normal task priority
 * and a maximum request table size of five to ServiceBaseEx, which uses them.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules
{
    public class SS_FindSuitableMotorModules : ServiceBaseEx<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult>
    {
        private const int MaxRequestTableSize = 5;
        public SS_FindSuitableMotorModules(IServiceJobEx<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}

/*
 * Exposes the get-configuration job as a service by passing it to ServiceBaseEx with low task
 * priority and a request table limit of 10; no behaviour is added here.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Common.ApplicationServices.General.SS_GetConfiguration
{
    public class SS_GetConfiguration : ServiceBaseEx<GetConfigurationInput, GetConfigurationResult>
    {

        private const int MaxRequestTableSize = 10;

        public SS_GetConfiguration(IServiceJobEx<GetConfigurationInput, GetConfigurationResult> serviceJob,
                                   IServiceInfrastructure serviceInfrastructure)
               : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }
    }
}

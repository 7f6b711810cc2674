/*
 * Exposes the start-configuration job as a service by handing it to ServiceBaseEx with low task
 * priority and a request table limit of 10, adding no behaviour of its own.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Common.ApplicationServices.General.SS_StartConfiguration
{
    public class SS_StartConfiguration : ServiceBaseEx<StartConfigurationInput, StartConfigurationResult>
    {

        private const int MaxRequestTableSize = 10;

        public SS_StartConfiguration(IServiceJobEx<StartConfigurationInput, StartConfigurationResult> serviceJob,
                                     IServiceInfrastructure serviceInfrastructure)
               : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }
    }
}

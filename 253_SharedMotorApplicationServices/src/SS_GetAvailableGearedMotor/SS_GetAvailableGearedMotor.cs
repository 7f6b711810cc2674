/*
 * Exposes the geared-motor alternatives job as a service by handing the injected job and
 * infrastructure to ServiceBaseEx, at normal task priority and with a request table size of five.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
namespace Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor
{
    public class SS_GetAvailableGearedMotor : ServiceBaseEx<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult>
    {
        private const int MaxRequestTableSize = 5;
        public SS_GetAvailableGearedMotor(IServiceJobEx<GetAvailableGearedMotorInput, GetAvailableGearedMotorResult> serviceJob,IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure,TaskPriority.Normal, MaxRequestTableSize) {
        }
    }
}

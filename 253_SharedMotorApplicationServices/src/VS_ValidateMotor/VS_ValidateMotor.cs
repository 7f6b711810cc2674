/*
 * Wraps a service job for ValidateMotorInput and ValidateMotorResult as a service by handing the
 * job, the infrastructure, normal task priority and a request table size of 25 to ServiceBaseEx.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.VS_ValidateMotor
{
    public class VS_ValidateMotor : ServiceBaseEx<ValidateMotorInput, ValidateMotorResult>
    {
        private const int MaxRequestTableSize = 25;

        public VS_ValidateMotor(IServiceJobEx<ValidateMotorInput, ValidateMotorResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob,
                  serviceInfrastructure,
                  TaskPriority.Normal,
                  MaxRequestTableSize)
        {
        }
    }
}

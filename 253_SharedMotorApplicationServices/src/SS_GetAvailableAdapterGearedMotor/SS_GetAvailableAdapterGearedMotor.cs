/*
 * Wires the available-adapter-geared-motor job into the shared service base with normal task
 * priority and a MaxRequestTableSize of five. Requests are handled entirely by the base class, and
 * this type adds no logic of its own.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetAvailableAdapterGearedMotor
{
    public class SS_GetAvailableAdapterGearedMotor : ServiceBaseEx<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult>
    {
        private const int MaxRequestTableSize = 5;
        public SS_GetAvailableAdapterGearedMotor(IServiceJobEx<GetAvailableAdapterGearedMotorInput, GetAvailableAdapterGearedMotorResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}

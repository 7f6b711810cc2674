/*
 * Registers the adapter geared-motor search as a service: the constructor wires the job and
 * infrastructure into ServiceBaseEx at very low task priority and with a request table size of
 * five.
 */
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors.Strategies;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors
{
    public class SS_FindSuitableAdapterGearedMotors : ServiceBaseEx<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>
    {
        /// <summary>
        /// Passed to the base constructor as its request table size; nothing in this class reads it
        /// otherwise.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        public SS_FindSuitableAdapterGearedMotors(IServiceJobEx<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult> serviceJob,
                                                  IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}

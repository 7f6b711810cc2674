/*
 * Exposes the adapter-geared motor details job as a scheduled service. The base class receives the
 * job, the infrastructure, a very low task priority and a request table size of 5.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using System;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails
{
    public class SS_GetAdapterGearedMotorDetails : ServiceBaseEx<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>
    {
        /// <summary>
        /// Passed to the base as its request table size, ten times smaller than the order-list
        /// service's 50.
        /// </summary>
        private const Int32 MaxRequestTableSize = 5;

        public SS_GetAdapterGearedMotorDetails(IServiceJobEx<GetAdapterGearedMotorDetailsInput,
            GetAdapterGearedMotorDetailsResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}

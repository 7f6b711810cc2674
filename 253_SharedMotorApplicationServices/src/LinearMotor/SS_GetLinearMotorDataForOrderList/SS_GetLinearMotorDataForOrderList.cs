/*
 * Service front for the order-list job. It hands the job and infrastructure to ServiceBaseEx with
 * low task priority and a request table size of 50, ten times the value used by the force-factor
 * and application-requirements services.
 */
#region Using Directives

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

#endregion Using Directives

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList
{
    #region public types

    public class SS_GetLinearMotorDataForOrderList : ServiceBaseEx<GetLinearMotorDataForOrderListInput, GetLinearMotorDataForOrderListResult>
    {
        private const int MaxRequestTableSize = 50;

        /// <summary>
        /// Initialisiert eine neue Instanz von SS_GetLinearMotorDataForOrderList.
        /// </summary>

        public SS_GetLinearMotorDataForOrderList(IServiceJobEx<GetLinearMotorDataForOrderListInput, GetLinearMotorDataForOrderListResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }
    }

    #endregion public types
}

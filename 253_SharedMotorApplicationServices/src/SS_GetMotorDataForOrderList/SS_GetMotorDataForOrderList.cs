/*
 * Runs the order-list job through the shared service base at normal task priority, with the
 * request table size capped at 50.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

namespace Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;

[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:Fields should be private", Justification = "It has been decided, that fields are lost in SZDouble migration step")]
public class SS_GetMotorDataForOrderList : ServiceBaseEx<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult>
{
    /// <summary>
    /// Maximum size of requests.
    /// </summary>
    private const int MaxRequestTableSize = 50;

    #region constructors
    /// <summary>
    /// The constructor only forwards the job, the infrastructure, the priority and the table size
    /// to the base class.
    /// </summary>
    public SS_GetMotorDataForOrderList(IServiceJobEx<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestTableSize) { }
    #endregion
}

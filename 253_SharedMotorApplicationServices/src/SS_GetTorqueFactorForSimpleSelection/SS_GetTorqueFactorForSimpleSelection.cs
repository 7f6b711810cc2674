/*
 * Exposes the single-motor torque factor job as a service by handing the job and infrastructure to
 * the base with high task priority and a request table size of 5.
 */
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelection;
public class SS_GetTorqueFactorForSimpleSelection : ServiceBaseEx<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult>
{
    private const int MaxRequestTableSize = 5;

    public SS_GetTorqueFactorForSimpleSelection(IServiceJobEx<GetTorqueFactorForSimpleSelectionInput, GetTorqueFactorForSimpleSelectionResult> serviceJob, IServiceInfrastructure serviceInfrastructure) :
        base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
    {
    }
}

/*
 * Exposes the drive-system torque factor job as a service, handing the job and infrastructure to
 * the base with high task priority.
 */
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Motor.ApplicationServices.SS_GetTorqueFactorForSimpleSelectionOfDriveSystems;
public class SS_GetTorqueFactorForSimpleSelectionOfDriveSystems : ServiceBaseEx<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult>
{
    /// <summary>
    /// Passed to the base as its request table size.
    /// </summary>
    private const int MaxRequestTableSize = 5;

    public SS_GetTorqueFactorForSimpleSelectionOfDriveSystems(IServiceJobEx<GetTorqueFactorForSimpleSelectionOfDriveSystemsInput, GetTorqueFactorForSimpleSelectionOfDriveSystemsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) :
        base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
    {
    }
}

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;

/// <summary>
/// Calculates the motor details (e.g. dimensions, speed curves, ...) for a given motor and dimension specifications.
/// <para>Use SSFW, to calculate the service in the background. Automatically create a queue to cancel previous running tasks, if a new task is scheduled.</para>
/// <para>Can for example used to calculate the calculated motor, that should be displayed and sent to later report generation.</para>
/// </summary>
public class SS_GetLinearMotorDetails : ServiceBaseEx<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>
{
    /// <summary>
    /// Maximum number of tasks, that should be added to the queue.
    /// </summary>
    /// <remarks>The default value should be sufficient for app. Increase with care.</remarks>
    private const int MaxRequestTableSize = 5;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="serviceJob"></param>
    /// <param name="serviceInfrastructure"></param>
    public SS_GetLinearMotorDetails(IServiceJobEx<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
    }
}

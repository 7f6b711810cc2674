using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor;

/// <summary>
/// The service to validate the user input values.
/// </summary>
public class VS_ValidateAlienMotor : ServiceBaseEx<AlienMotorDetailsAndValidateInput,
                                                   ValidateAlienMotorResult>
{
    /// <summary>
    /// Sets the request table size to 25 for this validation service.
    /// </summary>
    private const int MaxRequestTableSize = 25;

    #region === Constructors ===

    /// <summary>
    /// Initializes a new instance of the <see cref="VS_ValidateAlienMotor" /> class.
    /// </summary>
    /// <param name="serviceJob">An job instance containing the implementation of the service
    /// (not the instance of the service itself).</param>
    /// <param name="serviceInfrastructure">Provides the infrastructure on which the service can rely.</param>
    public VS_ValidateAlienMotor(IServiceJobEx<AlienMotorDetailsAndValidateInput, 
                                               ValidateAlienMotorResult> serviceJob,
                                 IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
    {
    }
    #endregion
}

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.ConnectionHelper;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;

/// <summary>
/// Service to get dimensioning relevant data for an IEC motor
/// </summary>
public class SS_GetAlienMotorDetails : ServiceBaseEx<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult>
{
    /// <summary>
    /// This service runs at Highest priority and keeps a request table of only 5 entries.
    /// </summary>
    private const int MaxRequestTableSize = 5;

    #region === Constructors ===

    /// <summary>
    /// Initializes a new instance of the <see cref="SS_GetAlienMotorDetails" /> class.
    /// </summary>
    /// <param name="serviceJob">An job instance containing the implementation of the service
    /// (not the instance of the service itself).</param>
    /// <param name="serviceInfrastructure">Provides the infrastructure on which the service can rely.</param>
    public SS_GetAlienMotorDetails(IServiceJobEx<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> serviceJob,
                                   IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
    {
    }

    #endregion
}

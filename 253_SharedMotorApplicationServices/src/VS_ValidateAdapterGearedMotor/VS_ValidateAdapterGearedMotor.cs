using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.VS_ValidateAdapterGearedMotor;

/// <summary>
/// Wraps the service implementation for being executed in the context of MVC.
/// </summary>
public class VS_ValidateAdapterGearedMotor : ServiceBaseEx<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult>
{
    #region Constants
    /// <summary>
    /// This limit is passed to the service base together with normal task priority, and it caps the
    /// request table size for this service.
    /// </summary>
    private const int MaxRequestTableSize = 25; 
    #endregion
    #region Ctor
    /// <summary>
    /// Ctor to initialize service
    /// </summary>
    /// <param name="serviceJob"></param>
    /// <param name="serviceInfrastructure"></param>
    public VS_ValidateAdapterGearedMotor(IServiceJobEx<ValidateAdapterGearedMotorInput, ValidateAdapterGearedMotorResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
    }
    #endregion
}

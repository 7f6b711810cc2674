/*
 * Exposes linear-motor validation as a service by handing its job to the ServiceBaseEx base with
 * normal task priority.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor
{
public class VS_ValidateLinearMotor : ServiceBaseEx<ValidateLinearMotorInput, ValidateLinearMotorResult>
{
    /// <summary>
    /// Passed to the base constructor as its request table size.
    /// </summary>
    private const int MaxRequestTableSize =  25;


    public VS_ValidateLinearMotor(IServiceJobEx<ValidateLinearMotorInput, ValidateLinearMotorResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {

    }
}
}

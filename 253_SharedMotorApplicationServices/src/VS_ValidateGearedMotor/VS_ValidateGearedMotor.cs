/*
 * Exposes geared motor validation as a service by handing the injected job and infrastructure to
 * ServiceBaseEx, together with High task priority and a request table size of 25.
 */
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
namespace Shared.Motor.ApplicationServices.VS_ValidateGearedMotor;
using Shared.Common.ApplicationServices.Commons;

public class VS_ValidateGearedMotor(
    IServiceJobEx<ValidateGearedMotorInput, ValidateGearedMotorResult>
        serviceJob,
    IServiceInfrastructure serviceInfrastructure)
    : ServiceBaseEx<ValidateGearedMotorInput, ValidateGearedMotorResult>(
        serviceJob,
        serviceInfrastructure,
        TaskPriority.High,
        MaxRequestTableSize)
{
    private const int MaxRequestTableSize = 25;
}

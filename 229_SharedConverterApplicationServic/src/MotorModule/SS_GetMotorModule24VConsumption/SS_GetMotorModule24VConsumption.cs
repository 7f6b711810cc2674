/*
 * Wires the 24 V consumption job into the ServiceBaseEx framework at high task priority.
 */
namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

/// <summary>
///     Implementation of ServiceBaseEx GetMotorModule24VConsumption.
/// </summary>
public sealed class SS_GetMotorModule24VConsumption : ServiceBaseEx<GetMotorModule24VConsumptionInput,
    GetMotorModule24VConsumptionResult>
{
    /// <summary>
    /// Passed to the base constructor as its final size argument; SS_GetMotorModuleConsumers uses
    /// the same value.
    /// </summary>
    private const uint CacheSize = 5;

    /// <summary>
    /// The job is injected rather than created here, so the lookup logic lives entirely in the job
    /// class.
    /// </summary>
    public SS_GetMotorModule24VConsumption(IServiceJobEx<GetMotorModule24VConsumptionInput,
                                               GetMotorModule24VConsumptionResult> serviceJob,
                                           IServiceInfrastructure serviceInfrastructure) :
        base(serviceJob,
             serviceInfrastructure,
             TaskPriority.High,
             CacheSize)
    {
    }
}

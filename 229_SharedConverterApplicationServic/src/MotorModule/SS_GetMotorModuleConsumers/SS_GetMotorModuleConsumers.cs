/*
 * Registers the consumer-list job with the ServiceBaseEx framework at high task priority and a
 * size argument of 5.
 */
namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

/// <summary>
///     ServiceBaseEx implementation for GetMotorModuleConsumers service.
/// </summary>
public sealed class SS_GetMotorModuleConsumers : ServiceBaseEx<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult>
{
    private const uint CacheSize = 5;

    /// <summary>
    /// Takes the job through its interface, so any IServiceJobEx for these input and result types
    /// can be injected; this class adds only the priority and size settings.
    /// </summary>
    public SS_GetMotorModuleConsumers(IServiceJobEx<GetMotorModuleConsumersInput, GetMotorModuleConsumersResult> serviceJob,
                                      IServiceInfrastructure serviceInfrastructure) : base(serviceJob,
                                                                                           serviceInfrastructure,
                                                                                           TaskPriority.High,
                                                                                           CacheSize)
    {
    }
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleData4OrderList;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetMotorModuleData4OrderList : IServiceBase<GetMotorModuleData4OrderListInput, GetMotorModuleData4OrderListResult>
{
}

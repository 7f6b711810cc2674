using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface IVS_ValidateLoadCharacteristic : IServiceBase<ValidateLoadCharacteristicInput, ValidateLoadCharacteristicResult>
{
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.SS_CreateLoadCharacteristicCurves;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_CreateLoadCharacteristicCurves : IServiceBase<CreateLoadCharacteristicCurvesInput, CreateLoadCharacteristicCurvesResult>
{
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetFreqConvData4OrderList : IServiceBase<GetFreqConvData4OrderListInput, GetFreqConvData4OrderListResult>
{
}

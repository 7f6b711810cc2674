using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_RestoreFreqConvAfterLoad : IServiceBase<RestoreFreqConvAfterLoadInput, RestoreFreqConvAfterLoadResult>
{
}

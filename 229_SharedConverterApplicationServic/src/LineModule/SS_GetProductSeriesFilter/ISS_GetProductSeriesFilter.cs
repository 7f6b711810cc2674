// Missing from the first commit: the line-module series filter service that 142's line-module filter and 190 use.
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetProductSeriesFilter : IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
{
}

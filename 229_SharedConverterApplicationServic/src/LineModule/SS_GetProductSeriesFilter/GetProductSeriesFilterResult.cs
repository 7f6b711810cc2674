// Missing from the first commit: result of the line-module series filter service.
using Shared.Common.DomainModel;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;

/// <summary>
/// The line module series that the filter offers, sorted by name; item 2 is false, as in the other series filters.
/// </summary>
public sealed class GetProductSeriesFilterResult : ICloneable<GetProductSeriesFilterResult>
{
    public GetProductSeriesFilterResult(List<Tuple<string, bool>> seriesIds4LineModule)
    {
        SeriesIds4LineModule = seriesIds4LineModule;
    }

    public List<Tuple<string, bool>> SeriesIds4LineModule { get; }

    public GetProductSeriesFilterResult Clone() =>
        new(SeriesIds4LineModule?.Select(x => new Tuple<string, bool>(x.Item1, x.Item2)).ToList());

    public override bool Equals(object obj) =>
        obj is GetProductSeriesFilterResult other && SeriesIds4LineModule.SequenceEqualSafe(other.SeriesIds4LineModule);

    public override int GetHashCode() => SeriesIds4LineModule.GetEnumerableHashCode();
}

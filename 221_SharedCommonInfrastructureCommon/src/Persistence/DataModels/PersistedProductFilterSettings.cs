/*
 * Groups the selection, range and pure-text criteria of one stored product filter so that
 * Newtonsoft.Json can serialize them as a single object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public class PersistedProductFilterSettings
{
    /// <summary>
    /// The JsonProperty attribute binds the pureTextFilters parameter to the serialized
    /// PureTextFilter property, because the two names differ.
    /// </summary>
    [JsonConstructor]
    public PersistedProductFilterSettings(List<PersistedSelectionFilterCriteria> selectionFilter,
        List<PersistedRangeFilterCriteria> rangeFilter,
        [JsonProperty(nameof(PureTextFilter))] List<PersistedPureTextFilterCriteria> pureTextFilters)
    {
        SelectionFilter = selectionFilter;
        RangeFilter = rangeFilter;
        PureTextFilter = pureTextFilters;
    }

    public List<PersistedSelectionFilterCriteria> SelectionFilter { get; }
    public List<PersistedRangeFilterCriteria> RangeFilter { get; }
    public List<PersistedPureTextFilterCriteria> PureTextFilter { get; }
}

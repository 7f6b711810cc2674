/*
 * Collects technical values into a compound dictionary keyed first by PmdKey and then by Mlfb, and
 * derives lookup tables from it. AddToCache fills only Data. Keys, MlfbsWithIndex, IndexBasedKeys
 * and ValuesWithIndex stay null until Refresh runs, and they reflect the contents at the last
 * Refresh, so callers must call Refresh after adding.
 */
using Cyravex.Collections;
using Cyravex.Shared.Units;
using Cyravex.TechnicalValuesTransformer.Core.Collections;

namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

internal class TechnicalValuesCache
{
    public CompoundDictionary<string, string, ValueWithUnit> Data { get; } =
        new CompoundDictionary<string, string, ValueWithUnit>();

    public int Count => Data.Count;

    public Dictionary<int, string> IndexBasedKeys { get; private set; }

    public IReadOnlyList<string> Keys { get; private set; }

    public Dictionary<string, int> MlfbsWithIndex { get; private set; }

    public Dictionary<ValueWithUnit, int> ValuesWithIndex { get; private set; }

    public void AddToCache(IEnumerable<ITechnicalValueWithUnit> technicalValues)
    {
        // Values are added in ascending PmdKey order rather than input order.
        foreach (var techValue in technicalValues.OrderBy(item => item.PmdKey))
        {
            Data.Add(techValue.PmdKey, techValue.Mlfb, techValue.ValueWithUnit);
        }
    }

    public void Refresh()
    {
        var keys = Data.Keys1.Distinct().ToList();
        keys.TrimExcess();

        Keys = keys;
        MlfbsWithIndex = Data.Keys2.Distinct().ToIndexDictionary();
        // IndexBasedKeys is built from Keys, so it has to be assigned after Keys.
        IndexBasedKeys = Keys.ToDictionaryByIndex();
        ValuesWithIndex = Data.Values.DistinctAndSortedByOccurrence().ToIndexDictionary();
    }
}

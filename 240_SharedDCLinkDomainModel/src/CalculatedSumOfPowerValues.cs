/*
 * Holds power sums keyed by integer group together with an overall total, and gives them deep
 * copying and value equality. Clone rebuilds the dictionary with the same keys and cloned values,
 * and clones the total rather than reusing it. Two instances are equal when their dictionaries
 * match through DictionariesEqual and their totals are equal.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainModel;

[Serializable]
public sealed class CalculatedSumOfPowerValues : EqualityComparerBase<CalculatedSumOfPowerValues>, ICloneable<CalculatedSumOfPowerValues>
{
    public IDictionary<int, SumOfPowerValues> GroupSumOfPowerValues { get; }
    public SumOfPowerValues TotalSumOfPowerValues { get; }

    [JsonConstructor]
    public CalculatedSumOfPowerValues(IDictionary<int, SumOfPowerValues> groupSumOfPowerValues, SumOfPowerValues totalSumOfPowerValues)
    {
        // The caller's dictionary reference is kept as is, so later changes made through that
        // reference show up here; use Clone for a separate copy.
        GroupSumOfPowerValues = groupSumOfPowerValues;
        TotalSumOfPowerValues = totalSumOfPowerValues;
    }

    public CalculatedSumOfPowerValues Clone()
    {
        return new CalculatedSumOfPowerValues(GroupSumOfPowerValues.CloneDictionary(k => k, it => it.Clone()), TotalSumOfPowerValues.Clone());
    }

    /// <summary>
    /// A null or an object of another type casts to null, which the typed Equals rejects with
    /// false.
    /// </summary>
    public override bool Equals(object? obj) => Equals((obj as CalculatedSumOfPowerValues)!);
    public bool Equals(CalculatedSumOfPowerValues? other) => other is not null &&
                                                             GroupSumOfPowerValues.DictionariesEqual(other.GroupSumOfPowerValues) &&
                                                             TotalSumOfPowerValues.Equals(other.TotalSumOfPowerValues);

    public override int GetHashCode() => HashCode.Combine(GroupSumOfPowerValues.GetEnumerableHashCode(), TotalSumOfPowerValues.GetHashCode());
}

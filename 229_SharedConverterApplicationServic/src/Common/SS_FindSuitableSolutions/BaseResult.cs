/*
 * Abstract base for solution-search results. It carries a list of base type solutions and compares
 * results by that collection.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;

public abstract class BaseResult : EqualityComparerBase<BaseResult>
{
    protected BaseResult(IReadOnlyList<BaseBaseTypeData> baseTypeSolutions)
    {
        BaseTypeSolutions = baseTypeSolutions;
    }

    /// <summary>
    /// Exposed as IEnumerable although the constructor takes an IReadOnlyList, and stored by
    /// reference. Equals checks it through SequenceEqualSafe, and GetHashCode derives from
    /// GetEnumerableHashCode over the same items.
    /// </summary>
    public readonly IEnumerable<BaseBaseTypeData> BaseTypeSolutions;

    /// <inheritdoc/>                           
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is BaseResult result &&
               BaseTypeSolutions.SequenceEqualSafe(result.BaseTypeSolutions);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return HashCode.Combine(BaseTypeSolutions.GetEnumerableHashCode());
    }
}

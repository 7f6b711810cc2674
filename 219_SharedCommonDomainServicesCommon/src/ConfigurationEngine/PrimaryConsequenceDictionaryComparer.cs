/*
 * Compares consequence dictionaries by content, ignoring entry order. Both must have the same
 * count and keys, and each pair of values must match under a type-strict rule, with integer
 * sequences compared through SequenceEqualSafe. Hashing uses only the keys, so dictionaries that
 * compare equal hash alike.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine;

public class PrimaryConsequenceDictionaryComparer : IEqualityComparer<IDictionary<string, object>>
{
    public bool Equals(IDictionary<string, object> x, IDictionary<string, object> y)
    {
        if (x is null && y is null)
            return true;
        if (x is null || y is null)
            return false;

        if (x.Count != y.Count)
            return false;

        if (!x.All(xPair => y.ContainsKey(xPair.Key)))
            return false;

        foreach (KeyValuePair<string, object> kvp in x)
        {
            if (y.TryGetValue(kvp.Key, out object yPairObj))
            {
                if (SpecialObjectEquals(kvp.Value, yPairObj))
                    continue;
                return false;
            }

            return false;
        }

        return true;
    }

    private bool SpecialObjectEquals(object xPairObj, object yPairObj)
    {
        if (xPairObj is null && yPairObj is not null || xPairObj is not null && yPairObj is null)
            return false;
        if (xPairObj is null && yPairObj is null)
            return true;
        // Runtime types must match exactly, so boxed int 1 against long 1, or an int[] against a
        // List<int> with the same items, compare unequal.
        if (!xPairObj.GetType().Equals(yPairObj.GetType()))
            return false;
        if (xPairObj is IEnumerable<int> left)
            return left.SequenceEqualSafe(yPairObj as IEnumerable<int>);
        return xPairObj.Equals(yPairObj);
    }

    public int GetHashCode(IDictionary<string, object> obj)
    {
        if (obj is null)
            return 0;
        unchecked
        {
            // Key hashes are summed, so entry order does not change the result, and unchecked lets
            // the sum wrap on overflow.
            return -288911432 * -1521134295 + obj.Aggregate(0, (i, pair) => i + pair.Key.GetHashCode());
        }
    }
}

/*
 * Gives rule violation entries, and lists of them, an ordering, equality and hash codes that agree
 * with each other: two entries are equal exactly when Compare returns 0. Lists compare by length
 * first and then element by element, so order matters. Differences reports entries found in only
 * one of two lists.
 */
using System.Collections;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;

// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class RuleViolationComparer : IComparer<RuleViolationEntry>, IComparer, IEqualityComparer<RuleViolationEntry>, IEqualityComparer<List<RuleViolationEntry>>, IComparer<List<RuleViolationEntry>>
{
    public int Compare(object? x, object? y)
    {
            // Anything that is not a RuleViolationEntry becomes null here, so the typed overload
            // then throws ArgumentNullException.
            var xRuleViolationEntry = x as RuleViolationEntry;
            var yRuleViolationEntry = y as RuleViolationEntry;
            return Compare(xRuleViolationEntry, yRuleViolationEntry);
        }

    public int Compare(List<RuleViolationEntry>? x, List<RuleViolationEntry>? y)
    {
            ArgumentNullException.ThrowIfNull(x);
            ArgumentNullException.ThrowIfNull(y);

            // Example: a list of two entries sorts before any list of three, whatever the entries
            // contain.
            var order = x.Count.CompareTo(y.Count);
            if (order != 0)
                return order;

            for (var i = 0; i < x.Count; i++)
            {
                order = Compare(x[i], y[i]);
                if (order != 0)
                    return order;
            }

            return 0;
        }

    public int Compare(RuleViolationEntry? x, RuleViolationEntry? y)
    {
            ArgumentNullException.ThrowIfNull(x);
            ArgumentNullException.ThrowIfNull(y);

            // Keys are tried in order: rule name, object id, parent id, then involved object
            // count, with the strings compared ordinally.
            var order = string.Compare(x.RuleName, y.RuleName, StringComparison.Ordinal);
            if (order != 0)
                return order;

            order = string.Compare(x.ObjectId, y.ObjectId, StringComparison.Ordinal);
            if (order != 0)
                return order;

            order = string.Compare(x.ParentId, y.ParentId, StringComparison.Ordinal);
            if (order != 0)
                return order;

            return x.InvolvedObjectCount.CompareTo(y.InvolvedObjectCount);
        }

    public bool Equals(List<RuleViolationEntry>? x, List<RuleViolationEntry>? y)
    {
            ArgumentNullException.ThrowIfNull(x);
            ArgumentNullException.ThrowIfNull(y);

            if (x.Count != y.Count)
                return false;

            for (var i = 0; i < x.Count; i++)
                if (!Equals(x[i], y[i]))
                    return false;

            return true;
        }

    public int GetHashCode(List<RuleViolationEntry> obj)
    {
            const int M = 397;
            var retval = M;

            // Mixing in the count and then each entry's hash in sequence makes the hash
            // order-sensitive, matching Equals, which compares position by position.
            retval = retval * M ^ obj.Count;
            foreach (var ruleViolationEntry in obj)
                retval = retval * M ^ GetHashCode(ruleViolationEntry);

            return retval;
        }

    public bool Equals(RuleViolationEntry x, RuleViolationEntry y)
    {
            // Equality is defined through Compare, so it uses the same four keys.
            return Compare(x, y) == 0;
        }

    public int GetHashCode(RuleViolationEntry obj)
    {
            const int M = 397;
            // Like Compare, this accepts a null RuleName, ObjectId or ParentId; a null id
            // hashes as 0.
            var retval = M * M;

            retval = retval * M ^ (obj.RuleName?.GetHashCode() ?? 0);
            retval = retval * M ^ (obj.ObjectId?.GetHashCode() ?? 0);
            retval = retval * M ^ (obj.ParentId?.GetHashCode() ?? 0);
            retval = retval * M ^ obj.InvolvedObjectCount.GetHashCode();

            return retval;
        }

    /// <summary>
    /// Runs lazily, only when enumerated. Except here uses the default equality of
    /// RuleViolationEntry rather than this comparer, and yields each differing entry once; with
    /// hasError set, only removed entries are reported.
    /// </summary>
    public IEnumerable<RuleViolationEntry> Differences(List<RuleViolationEntry> actualList,
        List<RuleViolationEntry> expectedList, bool hasError)
    {
            // Compare the old with the new one to see what has been removed
            foreach (var ruleViolationEntry in expectedList.Except(actualList)) yield return ruleViolationEntry;

            // Skip comparison of other way round for error as we might have duplicates
            if (hasError) yield break;

            // Compare the new with the old one to see what has been added
            foreach (var ruleViolationEntry in actualList.Except(expectedList)) yield return ruleViolationEntry;
        }
}

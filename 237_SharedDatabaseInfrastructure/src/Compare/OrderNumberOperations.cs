/*
 * Merges and matches order numbers and short-option lists. An order number is compared character
 * by character, where '?' (any) and '.' (undefined) can take the value of the other side. Short
 * options are codes separated by space, '|' or '+', and a "*" code marks the set as extendable.
 * The split and extract helpers feed the merge and match methods, which decide whether a client or
 * database option set fits another when exclusion lists are applied. Only constants are shared, so
 * the methods can be called in any order.
 */
using System.Text;

namespace Shared.Database.Infrastructure.Compare;

public static class OrderNumberOperations
{
    /// <summary>
    /// Merged lists are always joined with a single space, whatever separators the inputs used.
    /// </summary>
    private const char ShortOptionsConcat = ' ';

    /// <summary>
    /// Any mix and run of these characters splits codes, and empty entries are dropped, so "A| +B"
    /// gives two codes.
    /// </summary>
    private static readonly char[] ShortOptionsSplitCharacters = [' ', '|', '+'];

    /// <summary>
    /// Wildcard position that yields to any other character when merging, including '.'.
    /// </summary>
    public const char OrderNumberAny = '?';
    /// <summary>
    /// Placeholder position that yields to any concrete character but wins over '?' when merging.
    /// </summary>
    public const char OrderNumberUndefined = '.';

    public static IList<string> SplitShortOptions(string shortOptions)
    {
        if (!string.IsNullOrEmpty(shortOptions))
        {
            return shortOptions.Split(ShortOptionsSplitCharacters, StringSplitOptions.RemoveEmptyEntries);
        }
        return [];
    }

    /// <summary>
    /// Pulls "*" out of the code list as a flag, so callers never see it as a code. For example, "A
    /// * B" gives (["A","B"], true).
    /// </summary>
    public static (IList<string> options, bool allOptional) ExtractShortOptions(string shortOptions)
    {
        bool allOptional = false;
        List<string> options = [];

        if (string.IsNullOrEmpty(shortOptions))
        {
            return (options, allOptional);
        }

        foreach (string shortOption in SplitShortOptions(shortOptions))
        {
            if (shortOption == "*")
            {
                allOptional = true;
                continue;
            }

            options.Add(shortOption);
        }

        return (options, allOptional);
    }

    public static (string orderNumber, string shortOptions) MergeOrderNumberAndShortOptions(
        string baseTypeOrderNumber,
        string baseTypeShortOptions,
        string operationalOrderNumber,
        string operationalShortOptions)
    {
        string resultingOrderNumber = baseTypeOrderNumber ?? string.Empty;
        string resultingShortOptions = baseTypeShortOptions ?? string.Empty;

        // The merged number is used only when an operational number is given and the database
        // check accepts both numbers; otherwise the base number is kept.
        if (!string.IsNullOrEmpty(operationalOrderNumber)
            && SizerDbFunctions.MatchOrderNumbersWithDot(baseTypeOrderNumber, operationalOrderNumber))
        {
            (int _, string mergedOrderNumber) = MergeOrderNumbers(baseTypeOrderNumber, operationalOrderNumber);
            // The merged string replaces the base number as returned, and the match count is
            // ignored.
            resultingOrderNumber = mergedOrderNumber;
        }

        if (!string.IsNullOrEmpty(operationalShortOptions))
        {
            // The base options are passed on even when null, because MergeShortOptions treats null
            // as empty.
            resultingShortOptions = MergeShortOptions(baseTypeShortOptions, operationalShortOptions);
        }

        return (resultingOrderNumber, resultingShortOptions);
    }

    /// <summary>
    /// Only the first Min(length) positions are compared, so longer tails are dropped. On success
    /// matchCount equals the result length. Example: "12.?" and "1?3X" merge to "123X" with count
    /// 4. One clash of two concrete characters, such as '1' against '2', returns (0, "").
    /// </summary>
    public static (int matchCount, string result) MergeOrderNumbers(string first, string second)
    {
        int matchCount = 0;
        string result = "";

        if (first is null || second is null)
        {
            return (0, result);
        }

        int numPositions = Math.Min(first.Length, second.Length);
        if (0 < numPositions)
        {
            var output = new StringBuilder(numPositions);
            for (int index = 0; index < numPositions; index++)
            {
                if (first[index] == second[index])
                {
                    output.Append(first[index]);
                    matchCount++;
                    continue;
                }

                // overwrite Undefined in the first order number
                if (first[index] == OrderNumberUndefined && second[index] != OrderNumberUndefined && second[index] != OrderNumberAny)
                {
                    output.Append(second[index]);
                    matchCount++;
                    continue;
                }

                // overwrite Undefined in the second order number
                if (first[index] != OrderNumberUndefined && first[index] != OrderNumberAny && second[index] == OrderNumberUndefined)
                {
                    output.Append(first[index]);
                    matchCount++;
                    continue;
                }

                // overwrite any in the second order number
                if (first[index] != OrderNumberAny && second[index] == OrderNumberAny)
                {
                    output.Append(first[index]);
                    matchCount++;
                    continue;
                }

                // overwrite any in the first order number
                if (first[index] == OrderNumberAny && second[index] != OrderNumberAny)
                {
                    output.Append(second[index]);
                    matchCount++;
                    continue;
                }

                output.Clear();
                return (0, result);
            }

            result = output.ToString();
        }
        return (matchCount, result);
    }

    /// <summary>
    /// Keeps the order of first and adds only the codes of second that are not already present.
    /// Duplicates inside first are kept. "A|B" with "B C" gives "A B C". When one side is empty,
    /// the other comes back unchanged, without its separators being rewritten.
    /// </summary>
    public static string MergeShortOptions(string first, string second)
    {
        if (string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second))
        {
            return string.Empty;
        }

        if (string.IsNullOrEmpty(first))
        {
            return second;
        }

        if (string.IsNullOrEmpty(second))
        {
            return first;
        }

        List<string> mergedOptions = [..SplitShortOptions(first)];
        foreach (string shortOption in SplitShortOptions(second))
        {
            if (!mergedOptions.Contains(shortOption))
            {
                mergedOptions.Add(shortOption);
            }
        }

        return ShortOptionListToString(mergedOptions);
    }

    public static string ShortOptionListToString(IEnumerable<string> shortOptions)
    {
        StringBuilder builder = new StringBuilder();
        foreach (string shortOption in shortOptions)
        {
            if (0 < builder.Length)
            {
                builder.Append(ShortOptionsConcat);
            }
            builder.Append(shortOption);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Example: "1AB23-Z X01+Y02" splits at "-Z" into order number "1AB23" and codes ["X01","Y02"].
    /// Without a separator, the input is returned untrimmed with no codes.
    /// </summary>
    public static (IList<string> shortOptions, string orderNumber) SplitShortOptionsFromOrderNumber(string orderNumberWithShortOptions)
    {
        if (!string.IsNullOrEmpty(orderNumberWithShortOptions))
        {
            (int optionStart, int optionLength) = FindOptionsSeparator(orderNumberWithShortOptions);

            if (optionStart >= 0)
            {
                string orderNumber = orderNumberWithShortOptions[..optionStart].Trim();
                string shortOptions = orderNumberWithShortOptions[(optionStart + optionLength)..];
                return (SplitShortOptions(shortOptions), orderNumber);
            }
        }

        string orderNumber2 = orderNumberWithShortOptions ?? string.Empty;
        return ([], orderNumber2);
    }

    internal static (int optionsStart, int optionsSeparatorLength) FindOptionsSeparator(string orderNumbersWithShortOptions)
    {
        if (string.IsNullOrEmpty(orderNumbersWithShortOptions))
        {
            return (-1, 0);
        }

        // "-Z" takes precedence over a space, so an order number that contains spaces before "-Z"
        // still stays whole.
        int indexOfFirstSpace = orderNumbersWithShortOptions.IndexOf("-Z", StringComparison.Ordinal);
        if (0 <= indexOfFirstSpace)
        {
            return (indexOfFirstSpace, 2);
        }

        indexOfFirstSpace = orderNumbersWithShortOptions.IndexOf(" ", StringComparison.Ordinal);
        // IndexOf returns -1 when there is no space, which the caller treats as "no options".
        return (indexOfFirstSpace, 1);
    }

    /// <summary>
    /// Checks exclusions first. Then a db "*" with no codes accepts everything. Otherwise each db
    /// code must appear in the client, and without "*" the two sets must be equal. Example: client
    /// "A B" and db "A *" is true, while db "A" is false.
    /// </summary>
    public static bool MatchShortOptionsExtended(string client, string db, string dbExclusions)
    {
        if (string.IsNullOrEmpty(client) && string.IsNullOrEmpty(db))
        {
            return true;
        }

        (IList<string> clientOptions, _) = ExtractShortOptions(client);
        // A client holding only "*" or nothing has no codes, so exclusions are skipped.
        if (clientOptions.Any())
        {
            foreach (string exclusion in ExtractShortOptions(dbExclusions).options)
            {
                // Exclusions match with wildcards: an exclusion "A?" rejects a client code "AB".
                if (clientOptions.Any(x => IsMergeable(x, exclusion)))
                {
                    return false;
                }
            }
        }

        (IList<string> dbOptions1, bool anyAllowed) = ExtractShortOptions(db);
        if (anyAllowed && !dbOptions1.Any())
        {
            // Everything can be used
            return true;
        }

        if (string.IsNullOrEmpty(client) || string.IsNullOrEmpty(db))
        {
            // Both strings cannot be extended
            return false;
        }

        foreach (string shortOption in dbOptions1)
        {
            // Each db option must equal one of the client option codes.
            if (!clientOptions.Contains(shortOption))
            {
                return false;
            }
        }

        if (anyAllowed)
        {
            // Extending is allowed, anyway
            return true;
        }

        foreach (string shortOption in clientOptions)
        {
            // Without "*" each client option must also be one of the db option codes.
            if (!dbOptions1.Contains(shortOption))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Two codes of the same length are mergeable when every position is equal or either side is
    /// '.' or '?'. For example, "A?C" and "ABC" give true, while "AB" and "ABC" give false.
    /// </summary>
    internal static bool IsMergeable(string value1, string value2)
    {
        if (value1 is null)
        {
            return false;
        }

        if (value2 is null)
        {
            return false;
        }

        if (value1.Length != value2.Length)
        {
            return false;
        }

        const char any = OrderNumberAny;
        const char undefined = OrderNumberUndefined;

        for (int index = 0; index < value1.Length; index++)
        {
            char c1 = value1[index];
            char c2 = value2[index];
            if (c1 != c2
                && c1 != undefined && c1 != any
                && c2 != undefined && c2 != any)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Symmetric check: every code on one side must appear on the other unless that other side has
    /// "*". Each side's exclusions are then compared by exact code, without wildcards, against the
    /// other side's codes. Example: op1 "A *" and op2 "A B" match unless an exclusion names A or B.
    /// </summary>
    public static bool MatchShortOptionRefsExtended(string op1, string op2, string op1Exclusions, string op2Exclusions)
    {
        // "#NO_DATA#" counts as empty only here, so when both sides are empty or marked, the
        // result is true.
        bool op1IsNone = string.IsNullOrEmpty(op1) || op1 == "#NO_DATA#";
        bool op2IsNone = string.IsNullOrEmpty(op2) || op2 == "#NO_DATA#";

        if (op1IsNone && op2IsNone)
        {
            return true;
        }

        (IList<string> shortOps1, bool refOp1Extends) = ExtractShortOptions(op1);
        (IList<string> shortOps2, bool refOp2Extends) = ExtractShortOptions(op2);

        // When both sides are pure "*", the exclusion lists are never consulted.
        if (refOp1Extends && shortOps1.Count == 0 && refOp2Extends && shortOps2.Count == 0)
        {
            return true;
        }

        foreach (string shortOption1 in shortOps1)
        {
            if (!shortOps2.Contains(shortOption1) && !refOp2Extends)
            {
                return false;
            }
        }

        foreach (string shortOption2 in shortOps2)
        {
            if (!shortOps1.Contains(shortOption2) && !refOp1Extends)
            {
                return false;
            }
        }

        (IList<string> ex1ShortOptions, bool _) = ExtractShortOptions(op1Exclusions);
        foreach (string shortOption in ex1ShortOptions)
        {
            if (shortOps2.Contains(shortOption))
            {
                return false;
            }
        }

        (IList<string> ex2ShortOptions, bool _) = ExtractShortOptions(op2Exclusions);
        foreach (string shortOption in ex2ShortOptions)
        {
            if (shortOps1.Contains(shortOption))
            {
                return false;
            }
        }

        return true;
    }

    public static bool CheckCharInOrderNumber(string orderNumber, int index, char value)
    {
        // Returns false for an empty string or an index past its end, instead of throwing.
        if (string.IsNullOrEmpty(orderNumber) || orderNumber.Length <= index)
        {
            return false;
        }

        return orderNumber.ElementAt(index).Equals(value);
    }
}

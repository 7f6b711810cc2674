/*
 * Tells whether two separator-joined flag strings hold the same tokens regardless of their order,
 * so "A|B" matches "B|A".
 */
using System.Linq;

namespace Shared.Common.DomainModel.Commons;

public static class CommonHelper
{
    /// <summary>
    /// Both null gives true, but null against "" gives false (zero tokens against one). Token
    /// counts must match, and each first-string token must appear in the second, so "A|A" matches
    /// "A|B" while "A|B" does not match "A|A".
    /// </summary>
    public static bool EqualsAsFlagsEnum(string enumStr1, string enumStr2, char[] separator)
    {
        if (Equals(enumStr1, enumStr2))
            return true;

        var splittedEnum1 = enumStr1?.Split(separator) ?? [];
        var splittedEnum2 = enumStr2?.Split(separator) ?? [];

        if (splittedEnum1.Length != splittedEnum2.Length)
            return false;

        foreach (var o in splittedEnum1)
        {
            if (splittedEnum2.All(x => !x.Equals(o)))
                return false;
        }

        return true;
    }
}

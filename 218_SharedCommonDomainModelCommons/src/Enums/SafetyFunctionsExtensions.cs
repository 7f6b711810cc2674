/*
 * Reads enum values through their Description attribute and splits a SafetyFunctions flag set into
 * three tiers: basic, extended and advanced. Each tier getter tests fixed flags with HasFlag and
 * yields the matches lazily in a fixed order. The other methods build on these getters to pick one
 * tier, find the highest tier in use, or gather tiers cumulatively up to a chosen category. They
 * work either from a given flag set or from every defined function.
 */
using System.ComponentModel;
using System.Reflection;

namespace Shared.Common.DomainModel.Commons.Enums;

public static class SafetyFunctionsExtensions
{
    /// <summary>
    /// Enum.GetName returns null when the value has no named member, such as an unnamed flag
    /// combination, and the method then returns null. A named member returns its Description text
    /// if it has one, and its name otherwise.
    /// </summary>
    public static string? GetDescription(this Enum value)
    {
        var type = value.GetType();
        var name = Enum.GetName(type, value);

        if (name is not null)
        {
            var field = type.GetField(name);

            if (field is not null)
                if (Attribute.GetCustomAttribute(field,
                        typeof(DescriptionAttribute)) is DescriptionAttribute attr)
                    return attr.Description;

            return name;
        }

        return null;
    }

    /// <summary>
    /// Lazy iterator: the flags are tested only when the result is enumerated. They always come out
    /// as STO, SS1t, SBC in that order.
    /// </summary>
    public static IEnumerable<SafetyFunctions> GetBasicFunctions(this SafetyFunctions safetyFunctions)
    {
        if (safetyFunctions.HasFlag(SafetyFunctions.STO))
            yield return SafetyFunctions.STO;

        if (safetyFunctions.HasFlag(SafetyFunctions.SS1t))
            yield return SafetyFunctions.SS1t;

        if (safetyFunctions.HasFlag(SafetyFunctions.SBC))
            yield return SafetyFunctions.SBC;
    }

    public static IEnumerable<SafetyFunctions> GetExtendedFunctions(this SafetyFunctions safetyFunctions)
    {
        if (safetyFunctions.HasFlag(SafetyFunctions.SS1ar))
            yield return SafetyFunctions.SS1ar;

        if (safetyFunctions.HasFlag(SafetyFunctions.SLS))
            yield return SafetyFunctions.SLS;

        if (safetyFunctions.HasFlag(SafetyFunctions.SDI))
            yield return SafetyFunctions.SDI;

        if (safetyFunctions.HasFlag(SafetyFunctions.SSM))
            yield return SafetyFunctions.SSM;

        if (safetyFunctions.HasFlag(SafetyFunctions.SS2))
            yield return SafetyFunctions.SS2;

        if (safetyFunctions.HasFlag(SafetyFunctions.SOS))
            yield return SafetyFunctions.SOS;

        if (safetyFunctions.HasFlag(SafetyFunctions.SLA))
            yield return SafetyFunctions.SLA;

        if (safetyFunctions.HasFlag(SafetyFunctions.SBT))
            yield return SafetyFunctions.SBT;
    }

    public static IEnumerable<SafetyFunctions> GetAdvancedFunctions(this SafetyFunctions safetyFunctions)
    {
        if (safetyFunctions.HasFlag(SafetyFunctions.SP))
            yield return SafetyFunctions.SP;

        if (safetyFunctions.HasFlag(SafetyFunctions.SLP))
            yield return SafetyFunctions.SLP;

        if (safetyFunctions.HasFlag(SafetyFunctions.SCA))
            yield return SafetyFunctions.SCA;
    }

    /// <summary>
    /// Any category other than Basic, Extended or Advanced, including None, gives an empty
    /// sequence.
    /// </summary>
    public static IEnumerable<SafetyFunctions> GetFunctionsOfCategory(this SafetyFunctions safetyFunctions,
        SafetyCategory safetyCategory) => safetyCategory switch
    {
        SafetyCategory.Basic => safetyFunctions.GetBasicFunctions(),
        SafetyCategory.Extended => safetyFunctions.GetExtendedFunctions(),
        SafetyCategory.Advanced => safetyFunctions.GetAdvancedFunctions(),
        _ => Enumerable.Empty<SafetyFunctions>()
    };

    /// <summary>
    /// Checks from the top tier down, so the first tier with a match wins; for example, STO | SLS
    /// gives Extended. Any() stops at the first flag found.
    /// </summary>
    public static SafetyCategory GetHighestSafetyCategory(this SafetyFunctions safetyFunctions)
    {
        if (safetyFunctions.GetAdvancedFunctions().Any())
            return SafetyCategory.Advanced;

        if (safetyFunctions.GetExtendedFunctions().Any())
            return SafetyCategory.Extended;

        if (safetyFunctions.GetBasicFunctions().Any())
            return SafetyCategory.Basic;

        return SafetyCategory.None;
    }

    public static IEnumerable<SafetyFunctions> GetAllFunctionsOfCategory(this SafetyCategory safetyCategory)
    {
        // Sums the integer values of all defined members and casts the total back to
        // SafetyFunctions. The tier getter then picks that tier's flags from the result.
        return ((SafetyFunctions)Enum.GetValues<SafetyFunctions>().Select(x => (int)x).Sum())
            .GetFunctionsOfCategory(safetyCategory);
    }

    /// <summary>
    /// Cumulative: every tier up to and including the requested one is added in basic, extended,
    /// advanced order. None gives an empty list, and any category other than None, Basic or
    /// Extended gets all three tiers. Example: STO | SLS | SP with Extended gives [STO, SLS].
    /// </summary>
    public static IEnumerable<SafetyFunctions> GetFunctionsToCategory(this SafetyFunctions safetyFunctions,
        SafetyCategory safetyCategory)
    {
        var safetyFunctionList = new List<SafetyFunctions>();
        if (safetyCategory == SafetyCategory.None) return safetyFunctionList;

        safetyFunctionList.AddRange(safetyFunctions.GetBasicFunctions());
        if (safetyCategory == SafetyCategory.Basic) return safetyFunctionList;

        safetyFunctionList.AddRange(safetyFunctions.GetExtendedFunctions());
        if (safetyCategory == SafetyCategory.Extended) return safetyFunctionList;

        safetyFunctionList.AddRange(safetyFunctions.GetAdvancedFunctions());
        return safetyFunctionList;
    }

    /// <summary>
    /// Uses the same cumulative order as GetFunctionsToCategory, but each tier comes from
    /// GetAllFunctionsOfCategory rather than from a caller's flag set.
    /// </summary>
    public static IEnumerable<SafetyFunctions> GetAllFunctionsToCategory(this SafetyCategory safetyCategory)
    {
        var safetyFunctionList = new List<SafetyFunctions>();
        if (safetyCategory == SafetyCategory.None) return safetyFunctionList;

        safetyFunctionList.AddRange(SafetyCategory.Basic.GetAllFunctionsOfCategory());
        if (safetyCategory == SafetyCategory.Basic) return safetyFunctionList;

        safetyFunctionList.AddRange(SafetyCategory.Extended.GetAllFunctionsOfCategory());
        if (safetyCategory == SafetyCategory.Extended) return safetyFunctionList;

        safetyFunctionList.AddRange(SafetyCategory.Advanced.GetAllFunctionsOfCategory());
        return safetyFunctionList;
    }
}

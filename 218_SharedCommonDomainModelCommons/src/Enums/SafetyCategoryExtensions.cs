/*
 * Pairs up safety categories: None with Basic, and Extended with Advanced; any other value matches
 * neither check.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class SafetyCategoryExtensions
{
    public static bool IsNoneOrBasic(this SafetyCategory safetyCategory)
    {
        return safetyCategory == SafetyCategory.Basic || safetyCategory == SafetyCategory.None;
    }

    public static bool IsExtendedOrAdvanced(this SafetyCategory safetyCategory)
    {
        return safetyCategory == SafetyCategory.Extended || safetyCategory == SafetyCategory.Advanced;
    }
}

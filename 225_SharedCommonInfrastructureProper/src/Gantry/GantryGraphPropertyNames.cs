/*
 * Holds the single graph key that marks an axis as leading; nameof makes its value equal its name.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Gantry;

public static class GantryGraphPropertyNames
{
    public const string IsLeadingAxis = nameof(IsLeadingAxis);
}

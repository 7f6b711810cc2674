/*
 * Holds the one graph key that flags a main axis; nameof makes its value equal its name.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MainSub;

public static class MainSubGraphPropertyNames
{
    public const string IsMainAxis = nameof(IsMainAxis);
}

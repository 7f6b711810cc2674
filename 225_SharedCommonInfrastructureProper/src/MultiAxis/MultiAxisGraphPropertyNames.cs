/*
 * Holds the single graph key for the multi-axis group kind, valued by nameof.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MultiAxis;

public static class MultiAxisGraphPropertyNames
{
    public const string MultiAxisGroupKind = nameof(MultiAxisGroupKind);
}

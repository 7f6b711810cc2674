/*
 * Error resource ids kept as string constants, each value spelled the same as its constant's name.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Resources;

internal static class ErrorResourceIds
{
    public const string Error_NoConfigFound = "Error_NoConfigFound";
    public const string Error_EmptySelected = "Error_EmptySelected";
}

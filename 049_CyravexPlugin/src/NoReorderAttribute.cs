namespace Cyravex.Plugin;

/// <summary>
///   Prevents the Member Reordering feature from tossing members of the marked class.
/// </summary>
/// <remarks>
///   The attribute must be mentioned in your member reordering patterns
/// </remarks>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
internal sealed class NoReorderAttribute : Attribute;

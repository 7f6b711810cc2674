namespace Cyravex.Plugin;

/// <summary>
///   Indicates that the marked method is a LINQ method with deferred enumeration.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
internal sealed class LinqTunnelAttribute : Attribute;

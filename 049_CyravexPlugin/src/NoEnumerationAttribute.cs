namespace Cyravex.Plugin;

/// <summary>
///   Indicates that marked parameter should be evaluated to avoid 'possible multiple enumeration' warning.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class NoEnumerationAttribute : Attribute;

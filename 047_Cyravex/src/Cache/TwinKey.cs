namespace Cyravex.Cache;

/// <summary>
/// A cache key of two strings (for example a text id and a language); two keys are equal when both
/// parts are equal.
/// </summary>
public sealed record TwinKey(string First, string Second);

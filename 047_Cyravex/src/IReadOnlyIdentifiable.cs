namespace Cyravex;

/// <summary>
/// Defines a readonly identifiable object.
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IReadOnlyIdentifiable<out T>
{
    /// <summary>
    /// Gets the T collection identifier.
    /// </summary>
    T Id { get; }
}

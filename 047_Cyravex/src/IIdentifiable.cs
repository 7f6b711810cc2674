namespace Cyravex;

/// <summary>
/// Defines a method for classes implementing this interface to universally identify this classes instances.
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IIdentifiable<T> : IReadOnlyIdentifiable<T>
{
    /// <summary>
    /// A T used to identify this instance of <typeparamref name="T"/>.
    /// </summary>
    new T Id { get; set; }
}

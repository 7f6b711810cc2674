namespace Cyravex;

/// <summary>
/// Defines a method for resetting an instance of <typeparamref name="T"/>.
/// </summary>
public interface IResetable<in T>
{
    /// <summary>
    /// Reset the specified T instance.
    /// </summary>
    /// <param name="obj">The T instance.</param>
    void Reset (T obj);
}

namespace Cyravex;

/// <summary>
/// A type singleton for generating keys.
/// </summary>
/// <typeparam name="T">The type of the key.</typeparam>
public interface IKeyGenerator<T>
{
    /// <summary>
    /// Generates a unique key.
    /// </summary>
    /// <returns>A new key.</returns>
    T GenerateKey();
}

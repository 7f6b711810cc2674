namespace Cyravex;

/// <summary>
/// Provides a method for updating a relevant target.
/// </summary>
public interface IUpdateable
{
    /// <summary>
    /// Updates the specified target.
    /// </summary>
    /// <param name="obj">The object.</param>
    void Update (object obj);
}

namespace Cyravex;

/// <summary>
/// Defines a simple method for clearing data.
/// </summary>
public interface IClearable
{
    /// <summary>
    /// Removes all data from an <see cref="IClearable"/>.
    /// </summary>
    void Clear();
}

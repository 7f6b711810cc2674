namespace Cyravex;

/// <summary>
/// Defines a method for data that can be reset.
/// </summary>
public interface IResetable
{
    /// <summary>
    /// Resets data to its initial state.
    /// </summary>
    void Reset ();
}

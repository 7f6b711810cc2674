namespace Cyravex;

/// <summary>
/// Defines a method for objects which refresh other objects.
/// </summary>
public interface IRefreshable
{
    /// <summary>
    /// Refreshes this instance.
    /// </summary>
    void Refresh();
}

namespace Cyravex;

/// <summary>
/// Defines a method for objects of type <see cref="IRefreshable{T}"/>, which can be refreshed with an object of type T.
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IRefreshable<in T>
{
    /// <summary>
    /// Refreshes this instance.
    /// </summary>
    void Refresh(T obj);
}

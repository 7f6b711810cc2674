namespace Cyravex.Shared.Collections;

/// <summary>
/// A provider of data, that allows for lazy loading of the data.
/// </summary>
public interface IDataProvider<TData>
{
    /// <summary>
    /// Gets the total count of all possible elements.
    /// </summary>
    Task<int> GetCount();

    /// <summary>
    /// Fetches a range of elements.
    /// </summary>
    /// <param name="start">The index of the range start.</param>
    /// <param name="count">The count of elements to fetch.</param>
    Task<IList<TData>> Fetch(int start, int count);

    /// <summary>
    /// Event that gets fired whenever Fetch will return different data.
    /// </summary>
    event EventHandler<EventArgs> DataSourceChanged;

    /// <summary>
    /// Gets the index of the given <paramref name="element"/>.
    /// </summary>
    int IndexOf(TData element);
}

namespace Cyravex.Plugin;

/// <summary>
/// Provides methods to retrieve Profinet controllers associated with specific articles.
/// </summary>
public interface IProfinetService
{
    /// <summary>
    /// Retrieves the Profinet controller associated with the provided article.
    /// </summary>
    /// <param name="article">The article for which to find the associated Profinet controller.</param>
    /// <returns>The associated Profinet controller, or null if none is found.</returns>
    public IArticle? GetControllerAssociatedTo(IArticle article);
}

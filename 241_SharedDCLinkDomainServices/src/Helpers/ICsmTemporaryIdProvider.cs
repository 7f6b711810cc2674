namespace Shared.DCLink.DomainServices.Helpers;

/// <summary>
/// Abstracts temporary CSM id generation.
/// </summary>
public interface ICsmTemporaryIdProvider
{
    /// <summary>
    /// Generates a temporary CSM id.
    /// </summary>
    /// <returns>The generated temporary CSM id.</returns>
    string GenerateTemporaryId();

    /// <summary>
    /// Determines whether the specified id is a temporary CSM id.
    /// </summary>
    /// <param name="id">The id to check.</param>
    /// <returns>True if the id is a temporary CSM id; otherwise, false.</returns>
    bool IsTemporaryCsmId(string id);
}

 
namespace Shared.Common.Infrastructure.Globalization;
 
/// <summary>
/// Globalization interface for features like texts.
/// </summary>
public interface ISizerGlobalization
{
    /// <summary>
    /// Gets the translated text for the passed ID in the specified culture.
    /// </summary>
    /// <param name="id">The text identifier to look up.</param>
    /// <param name="culture">The culture to use for the translation.</param>
    /// <param name="returnIdIfNotFound">A value indicating whether the ID should be returned if no translated text is found.</param>
    /// <returns>
    /// A <see cref="string"/> containing the translated text for the specified ID in the given culture.
    /// </returns>
    public string GetTranslatedText(string id, System.Globalization.CultureInfo culture, bool returnIdIfNotFound = true);
 
    /// <summary>
    /// Gets the translated text for the passed ID in the current thread's culture.
    /// </summary>
    /// <param name="id">The text identifier to look up.</param>
    /// <param name="returnIdIfNotFound">A value indicating whether the ID should be returned if no translated text is found.</param>
    /// <returns>
    /// A string containing the translated text in the current culture.
    /// </returns>
    public string GetTranslatedText(string id, bool returnIdIfNotFound = true);
 
    /// <summary>
    /// Gets the current culture that is used by this class.
    /// </summary>
    public System.Globalization.CultureInfo GetCurrentCulture();
}

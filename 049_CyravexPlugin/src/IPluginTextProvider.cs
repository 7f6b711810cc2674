using System.Globalization;

namespace Cyravex.Plugin;

/// <summary>
/// Describes a provider capable of returning texts for a containing plugin.
/// </summary>
internal interface IPluginTextProvider
{
    /// <summary>
    /// Returns a localized text for the provided key and culture.
    /// </summary>
    string GetText(string textId, CultureInfo culture);
}

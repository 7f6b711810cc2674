using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainServices.Interfaces;

namespace Desktop.DQ.UI.Backend.Helpers;

/// <summary>
/// Provides methods to retrieve properties of a DriveCliq hub.
/// </summary>
public sealed class HubPropertyProvider : IHubPropertyProvider
{
    private readonly ISizerGlobalization _globalization;
    private readonly string _temporaryIdPrefix = "temp_";

    public HubPropertyProvider(ISizerGlobalization globalization)
    {
        _globalization = globalization;
    }

    /// <summary>
    /// Generates a default name for the DriveCliq hub based on consecutive hub names.
    /// </summary>
    /// <param name="hubNames">Hub names.</param>
    /// <returns>Name for the DriveCliq hub.</returns>
    public string GetConsecutiveHubName(ICollection<string> hubNames)
    {
        // Build the name
        string nameFormat = _globalization.GetTranslatedText("ID_DriveCliqHub_DeviceNameTemplate", true);
        // The template must contain a format placeholder. Without "{" no number can be inserted,
        // so an empty name is returned.
        string[] splitString = nameFormat.Split('{');
        if (splitString.Length <= 1)
        {
            return string.Empty;
        }

        // Everything before the placeholder is treated as the shared prefix of existing hub names.
        string prefix = splitString[0].Trim();

        // Filter out the hubs with a name
        List<int> configuredHubs = hubNames.Where(x => x.StartsWith(prefix) && x.Trim() != prefix) //Find hubs with common prefix
            .Select(x => x.Substring(prefix.Length)).Where(x => int.TryParse(x.Trim(), out _)) //find hubs with common prefix + int
            .Select(x => int.Parse(x.Trim())).ToList();

        // Numbering continues after the highest existing number, not into gaps, e.g. names 1 and 3
        // give 4. With no numbered hubs the result is 1.
        int nr = 0;
        if (configuredHubs.Count > 0)
        {
            nr = configuredHubs.Max();
        }

        return string.Format(nameFormat, ++nr);
    }

    /// <summary>
    /// Generates a temporary identification to identify if the accessory was already grouped to other accessories in the order list.
    /// If IDs are the same, then is not grouped, if they are different it is grouped.
    /// </summary>
    /// <returns>Temporary ID to be used as initial value.</returns>
    public string GenerateTemporaryId()
    {
        // The prefix marks the id as temporary, and the Guid makes each call unique.
        return $"{_temporaryIdPrefix}{Guid.NewGuid().ToString()}";
    }
}

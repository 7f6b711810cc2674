/*
 * Holds a plugin disclaimer's title and description text identifiers as an immutable record.
 */
namespace Cyravex.Plugin;

public record PluginDisclaimerInfo(string titleTextId, string descriptionTextId)
{
    public string titleTextId { get; init; } = titleTextId;
    public string descriptionTextId { get; init; } = descriptionTextId;
}

/*
 * Stores a TierSplit on a logical connection as JSON text under one fixed key, and reads it back
 * as a new TierSplit.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Newtonsoft.Json;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects;

public static class SplitExtensions
{
    /// <summary>
    /// nameof makes the key the text Split, which SetSplit and GetSplit must share.
    /// </summary>
    private const string Split = nameof(Split);

    public static TierSplit? GetSplit(this ILogicalConnection connection)
    {
        var splitJson = connection.RestoreString(Split);

        // Null and empty stored text both return null without reaching the JSON parser.
        if (string.IsNullOrEmpty(splitJson))
        {
            return null;
        }

        var split = JsonConvert.DeserializeObject<TierSplit>(splitJson);

        return split;
    }

    public static void SetSplit(this ILogicalConnection connection, TierSplit split)
    {
        string? json = JsonConvert.SerializeObject(split);
        connection.StoreString(Split, json);
    }
}

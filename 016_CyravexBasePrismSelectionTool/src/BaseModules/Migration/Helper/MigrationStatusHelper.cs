/*
 * Keeps a migration status per identifiable in its "ArticleStatus" property, as a dictionary from
 * text id to information type. MigrationInfosToProperties copies entries from the InfoManager into
 * these dictionaries through SetMigrationStatus.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public class MigrationStatusHelper
{
    public static IDictionary<string, MigrationInformationType>? GetMigrationStatus(Identifiable identifiable)
    {
        // Returns null when the property is missing or is not such a dictionary.
        return identifiable.GetProperty("ArticleStatus") as IDictionary<string, MigrationInformationType>;
    }

    public static bool HasMigrationStatus(Identifiable identifiable)
    {
        // Checks only presence, so this can be true while GetMigrationStatus returns null for a
        // property of another type.
        return identifiable.GetProperty("ArticleStatus") != null;
    }

    private static void MigrationInfosToIdentifiableProperties(Identifiable identifiable, IEnumerable<InfoEntry> infos)
    {
        foreach (InfoEntry infoEntry in infos)
        {
            SetMigrationStatus(identifiable, infoEntry.TextId, infoEntry.Level);
        }
    }

    public static void MigrationInfosToProperties(InfoManager infoManager)
    {
        foreach (DeviceInfoEntry deviceInfoEntry in infoManager.DeviceInfos.Values)
        {
            foreach (KeyValuePair<Identifiable, List<InfoEntry>> infoPair in deviceInfoEntry.Infos)
            {
                // Only entries whose level is the enum's default value or Warning are copied.
                MigrationInfosToIdentifiableProperties(infoPair.Key, infoPair.Value.Where(info => info.Level == default || info.Level == MigrationInformationType.Warning));
            }
        }
    }

    public static void SetMigrationStatus(Identifiable identifiable, string textId, MigrationInformationType migrationInformationType)
    {
        // A missing status starts a new dictionary; a later entry with the same text id overwrites
        // the earlier level.
        IDictionary<string, MigrationInformationType> array = (identifiable.GetProperty("ArticleStatus") as IDictionary<string, MigrationInformationType>) ?? new ScalarTypeDictionary<string, MigrationInformationType>();

        array[textId] = migrationInformationType;
        identifiable.SetProperty("ArticleStatus", array, true);
    }
}

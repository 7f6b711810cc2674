/*
 * Tells whether a legacy config item type is AIM or AIMWithVSM10; every other value gives false.
 */
using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_09VersionObjects;

public static class LegacyConfigItemTypeExtensions
{
    public static Boolean IsAim(this LegacyConfigItemType configItemType)
    {
        return configItemType is LegacyConfigItemType.AIM or LegacyConfigItemType.AIMWithVSM10;
    }
}

/*
 * Internal enum numbered from Unknown 0 through Cabinet 10; Chassis is 3 and Chassis_2 is 4.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_10VersionObjects
{
    internal enum LegacyTypeOfConstruction
    {
        Unknown,
        Booksize,
        BooksizeCompact,
        Chassis,
        Chassis_2,
        Combi,
        Masterdrives,
        Compact,
        Modular,
        Blocksize,
        Cabinet
    }
}

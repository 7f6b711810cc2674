/*
 * Lists construction types; values are implicit, so Unknown is 0 and each following member is one
 * higher.
 */
namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public enum PersistedTypeOfConstruction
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

/*
 * Stored installation types, implicitly numbered 0 to 2 in declared order.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedInstallation
{
    CentralCabinetMounted,
    DecentralDistributedSingleAxis,
    AnyForMigration
}

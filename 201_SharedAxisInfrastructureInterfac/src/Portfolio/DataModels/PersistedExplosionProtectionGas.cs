/*
 * Stored gas explosion protection level; None is 0 and the default.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedExplosionProtectionGas
{
    None,
    Ex_ec_Zone2,
    Ex_db_Zone1
}

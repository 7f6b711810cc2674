/*
 * Stored dust explosion protection level; None is 0 and the default.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedExplosionProtectionDust
{
    None,
    Ex_tc_Zone22,
    Ex_tb_Zone21
}

/*
 * Stored gearbox coupling: Direct is 0, Flange is 1.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedGearboxCoupling
{
    Direct,
    Flange
}

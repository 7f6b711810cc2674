/*
 * Gearbox rating read as a nullable value; values start at 1, so 0 names no member.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedGearBoxRating
    {
        EnduranceStrength = 1,
        FatigueStrength = 2,
    }
}

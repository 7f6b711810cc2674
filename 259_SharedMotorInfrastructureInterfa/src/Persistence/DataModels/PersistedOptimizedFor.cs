/*
 * Optimization target read as a nullable value by GetOptimizedFor; Performance 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedOptimizedFor
    {
        Performance = 0,

        EnergyEfficiency = 1,
    }
}

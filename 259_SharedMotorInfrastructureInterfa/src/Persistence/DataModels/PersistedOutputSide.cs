/*
 * Output side read by GetOutputSide as a non-nullable value, so A 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedOutputSide
    {
        A = 0,
        B = 1,
    }
}

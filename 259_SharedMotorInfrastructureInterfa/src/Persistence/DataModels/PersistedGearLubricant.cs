/*
 * Required gear lubricant read as a nullable value; Standard is 0, the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedGearLubricant
    {
        Standard = 0,
        FoodQuality = 1
    }
}

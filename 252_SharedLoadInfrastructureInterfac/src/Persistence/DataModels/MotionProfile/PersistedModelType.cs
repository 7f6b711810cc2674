/*
 * Undefined has the implicit value 2, so the default value 0 is LinearModel, not Undefined.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile
{
    public enum PersistedModelType
    {
        LinearModel,
        RotaryModel,
        Undefined,
        LinearDrivenModel,
    }
}

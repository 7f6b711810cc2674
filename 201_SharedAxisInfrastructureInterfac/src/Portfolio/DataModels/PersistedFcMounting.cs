/*
 * Stored mounting choices, implicitly numbered 0 (MotorMountedSystem) to 3 (Irrelevant).
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedFcMounting
{
    MotorMountedSystem,
    WallMountedSystem,
    WallMounted,
    Irrelevant
}

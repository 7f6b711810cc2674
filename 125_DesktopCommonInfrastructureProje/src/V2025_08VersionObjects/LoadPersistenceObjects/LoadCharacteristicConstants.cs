/*
 * Numeric limits for load speed, torque, power and overload. LoadCharacteristicData repeats these
 * values as literals instead of referencing the constants.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public class LoadCharacteristicConstants
{
    public const double LOADSPEED_MIN = 0.012;
    public const double LOADSPEED_MAX = 60000;
    public const double LOADTORQUE_MAX = 999999.9;
    public const double LOADPOWER_MAX = 9999;
    public const double OVERLOAD_MIN = 1E-07;
}

/*
 * Numeric bounds for load characteristic inputs: a speed range, maximum torque and power, and a
 * smallest overload value.
 */
namespace Shared.Load.Infrastructure.Interfaces.Constants
{
    public static class LoadCharacteristicConstants
    {
        public const double LOADSPEED_MIN = 0.012;

        public const double LOADSPEED_MAX = 60000;

        public const double LOADTORQUE_MAX = 999999.9;

        public const double LOADPOWER_MAX = 9999;

        public const double OVERLOAD_MIN = 1E-07;
    }
}

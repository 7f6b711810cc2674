/*
 * Integer stage codes 0 to 4, ordered from Any and Motor through AdditionalMotorInertia and
 * Adapter to Gearbox.
 */
namespace Shared.Motor.DomainServices.Transmission
{
    public static class TransmissionStage
    {
        public const int Any = 0;
        public const int Motor = 1;
        public const int AdditionalMotorInertia = 2;
        public const int Adapter = 3;
        public const int Gearbox = 4;
    }
}

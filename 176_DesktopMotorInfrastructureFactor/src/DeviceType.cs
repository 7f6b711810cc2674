/*
 * Device kinds with explicit values 0 to 3; None implicitly takes 4.
 */
namespace Desktop.Motor.Infrastructure.Factories
{
    public enum DeviceType
    {
        DriveTrain = 0,

        DriveSystem = 1,

        GearedMotor = 2,

        Motor = 3,

        None
    }
}

/*
 * Motor-side states from StateBuilder; the NoMotor and Motor groups each have plain, adapter and
 * transmission forms.
 */
namespace Desktop.DriveOverview.UI.Backend.DeviceModels
{
    public enum MotorState
    {
        PortfolioNotVisited,

        NoMotor,

        NoMotorWithAdapter,

        NoMotorWithTransmission,

        Motor,

        MotorWithAdapter,

        MotorWithTransmission,

        NoDriveSystem,

        DriveSystemMotorMounted,

        DriveSystemWallMounted
    }
}

/*
 * Device of the drive train type that keeps a reference to the drive train it stands for.
 */
namespace Cyravex.Business.SelectionTool.Services;

using Model;

public class DriveTrainDevice(string name, DriveTrain driveTrain) : Device(name, DeviceTypes.DriveTechnology.DriveTrain)
{
    public DriveTrain DriveTrain { get; } = driveTrain;
}

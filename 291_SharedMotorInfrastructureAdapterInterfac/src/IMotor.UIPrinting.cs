// Members of the motor adapter that the motor printing (184) reads, as the plug-in motor (180) declares them.
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

public partial interface IReadOnlyMotor
{
    bool IsMotorOrDriveSystemSelectedAndAvailableInDatabase();
    SZDouble? GetInertiaRatioLimit();
}

// Members of the alien motor adapter that the axis adapter (100) calls, as the plug-in alien motor (180) declares them.
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

public partial interface IAlienMotor
{
    bool GetIsLinearTechnology();

    Shared.Common.Infrastructure.Commons.ValidationState GetValidateMotorValidationState();

    AlienMotorDimensioningStatus? GetAlienMotorDimensioningStatus();

    DefaultVPM GetDefaultVPM();
}

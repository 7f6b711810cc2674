using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

/// <summary>
/// Work-load factors of the selected linear motor; the base load force factor follows from the
/// force factor service.
/// </summary>
public interface ISelectedLinearMotorFactorsController :
    IAbstractSelectedMotorFactorsController<IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>>
{
}

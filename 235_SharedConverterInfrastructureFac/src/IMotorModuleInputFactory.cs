using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorModuleInputFactory
{
    /// <summary>
    /// considerOptions decides whether options are included in the calculation input.
    /// </summary>
    MotorModuleCalculationsInput CreateMotorModuleCalculationsInput(string axisId, string orderNumber, bool considerOptions);

    /// <summary>
    /// Create the <see cref="MotorModuleCalculationsInput"/> for the motor module for the Prio1 calculation.
    /// The selected driveObject is needed to determine the PM240-2 offer.
    /// </summary>
    MotorModuleCalculationsInput CreateMotorModuleCalculationsInput(string axisId, string orderNumber, bool considerOptions,
        string connectedDeviceId);
}

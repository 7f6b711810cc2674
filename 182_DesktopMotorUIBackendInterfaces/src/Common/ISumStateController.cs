/*
 * Exposes the SumStateInformations for the device named by DeviceId, an IsLinearMotor flag, and
 * SumStateInformationChanged to signal a new value.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface ISumStateController : IController
{
    event EventHandler SumStateInformationChanged;
    SumStateInformations SumStateInformation { get; }
    string DeviceId { get; }
    bool IsLinearMotor { get; }
}

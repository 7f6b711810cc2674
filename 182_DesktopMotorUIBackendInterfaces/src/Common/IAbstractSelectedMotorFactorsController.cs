/*
 * Declares a generic controller for the factors of the motor chosen on an axis. It exposes the
 * axis, the motor, a TWorkloadFactorService and a SelectedMotorFactorsInformation snapshot. The
 * type parameter is covariant, so a controller over a derived service can stand where a base
 * service type is expected. Factor setters take SZDouble, and MotorFactorsChanged is the
 * notification.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.Interfaces.Common;

public interface IAbstractSelectedMotorFactorsController<out TWorkloadFactorService> : IController
{
    IAxis Axis { get; }
    TWorkloadFactorService GetWorkLoadService { get; }
    IMotor Motor { get; }
    SelectedMotorFactorsInformation SelectedMotorFactorsInformation { get; }
    bool OverloadChangeableSelector { get; set; }
    event EventHandler MotorFactorsChanged;

    void SetBaseloadTorqueFactor(SZDouble factor);
    void SetOverloadSpeedFactor(SZDouble factor);
    void SetOverloadTorqueFactor(SZDouble factor);
    void SetOverloadChangeableSelector(bool state);
    void SetBaseloadSpeedAndAdjustTorqueFactor(SZDouble factor);
    bool IsMotorSelected();
}

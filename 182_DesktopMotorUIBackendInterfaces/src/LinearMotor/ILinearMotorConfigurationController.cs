/*
 * Acts as a hub that returns the four sub-controllers of a linear-motor configuration: sum state,
 * product articles, details and options. Each one comes through its own getter method.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorConfigurationController : IController
{
    ISumStateController GetSumStateController();
    IProductArticlesController GetProductArticlesController();
    ILinearMotorDetailsController GetLinearMotorDetailsController();
    ILinearMotorOptionsController GetLinearMotorOptionsController();
}

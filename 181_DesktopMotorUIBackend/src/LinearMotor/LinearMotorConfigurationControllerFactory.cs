/*
 * Builds a LinearMotorConfigurationController for a given axis, handing it the change observer and
 * the two sub-controller factories received at construction. Every controller it creates therefore
 * shares those dependencies.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorConfigurationControllerFactory : ILinearMotorConfigurationControllerFactory
  {
    private readonly IChangeObserver _changeObserver;

    public ILinearMotorDetailsControllerFactory LinearMotorDetailsControllerFactory { get; }

    public ILinearMotorOptionsControllerFactory LinearMotorOptionsControllerFactory { get; }

    public LinearMotorConfigurationControllerFactory(
      ILinearMotorDetailsControllerFactory linearMotorDetailsControllerFactory,
      ILinearMotorOptionsControllerFactory linearMotorOptionsControllerFactory,
      IChangeObserver changeObserver)
    {
      this.LinearMotorDetailsControllerFactory = linearMotorDetailsControllerFactory;
      this.LinearMotorOptionsControllerFactory = linearMotorOptionsControllerFactory;
      this._changeObserver = changeObserver;
    }

    /// <summary>
    /// No null checks here; a null details or options factory surfaces as ArgumentNullException
    /// from the controller constructor.
    /// </summary>
    public ILinearMotorConfigurationController Create(IAxis axis) => (ILinearMotorConfigurationController) new LinearMotorConfigurationController(axis, this._changeObserver, this.LinearMotorDetailsControllerFactory, this.LinearMotorOptionsControllerFactory);
  }
}

/*
 * Creates LinearMotorDetailsController instances for a given axis, supplying the stored strategy
 * factory and change observer, so callers choose only the axis and the two flags.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorDetailsControllerFactory : ILinearMotorDetailsControllerFactory
  {
    private readonly IChangeObserver _changeObserver;

    public ILinearMotorDetailsControllerStrategyFactory LinearMotorDetailsControllerStrategyFactory { get; }

    public LinearMotorDetailsControllerFactory(
      ILinearMotorDetailsControllerStrategyFactory linearMotorDetailsControllerStrategyFactory,
      IChangeObserver changeObserver)
    {
      this._changeObserver = changeObserver;
      this.LinearMotorDetailsControllerStrategyFactory = linearMotorDetailsControllerStrategyFactory;
    }

    public ILinearMotorDetailsController Create(
      IReadOnlyAxis axis,
      bool considerOptions,
      bool useSelectedBaseTypeFromPersistence)
    {
      // The flags go in as considerOptions and then useSelectedBaseTypeFromPersistence, the order
      // the controller constructor expects.
      return (ILinearMotorDetailsController) new LinearMotorDetailsController(this.LinearMotorDetailsControllerStrategyFactory, axis, this._changeObserver, considerOptions, useSelectedBaseTypeFromPersistence);
    }
  }
}

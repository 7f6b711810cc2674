/*
 * Composes the linear-motor configuration view from four sub-controllers built once in the
 * constructor. The sum-state and product-articles controllers are created directly from the axis
 * and change observer, while the details and options controllers come from the injected factories.
 * The getters return those same instances for this object's lifetime. Initialize and Deinitialize
 * do nothing, so the sub-controllers are not started or stopped here.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorConfigurationController : ILinearMotorConfigurationController, IController
  {
    private ISumStateController SumStateController { get; }

    private IProductArticlesController ProductArticlesController { get; }

    private ILinearMotorDetailsController LinearMotorDetailsController { get; }

    private ILinearMotorOptionsController LinearMotorOptionsController { get; }

    public LinearMotorConfigurationController(
      IAxis axis,
      IChangeObserver changeObserver,
      ILinearMotorDetailsControllerFactory linearMotorDetailsControllerFactory,
      ILinearMotorOptionsControllerFactory linearMotorOptionsControllerFactory)
    {
      // Only the two factories are checked; axis and changeObserver are passed on as given.
      if (linearMotorDetailsControllerFactory == null)
        throw new ArgumentNullException(nameof (linearMotorDetailsControllerFactory));
      if (linearMotorOptionsControllerFactory == null)
        throw new ArgumentNullException(nameof (linearMotorOptionsControllerFactory));
      this.SumStateController = (ISumStateController) new SumStateController(axis, changeObserver);
      this.ProductArticlesController = (IProductArticlesController) new ProductArticlesController(axis, changeObserver);
      // The two true flags are considerOptions and useSelectedBaseTypeFromPersistence, so the
      // details include options and follow the base type stored on the motor.
      this.LinearMotorDetailsController = linearMotorDetailsControllerFactory.Create((IReadOnlyAxis) axis, true, true);
      this.LinearMotorOptionsController = linearMotorOptionsControllerFactory.Create(axis);
    }

    public ISumStateController GetSumStateController() => this.SumStateController;

    public IProductArticlesController GetProductArticlesController() => this.ProductArticlesController;

    public ILinearMotorDetailsController GetLinearMotorDetailsController() => this.LinearMotorDetailsController;

    public ILinearMotorOptionsController GetLinearMotorOptionsController() => this.LinearMotorOptionsController;

    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }
  }
}

/*
 * Presents details of a linear motor on a read-only axis. A strategy and a controller state
 * machine come as a pair from the strategy factory. Initialize subscribes to the strategy's
 * ResultChanged and starts the state machine, and Deinitialize undoes both. Each state or result
 * change updates IsPending and raises DetailsChanged, and SetMotorToShowDetails passes the chosen
 * motor and flags to the strategy.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorDetailsController : ILinearMotorDetailsController, IController
  {
    public IReadOnlyAxis Axis { get; }

    /// <summary>
    /// Null when the axis, its portfolio settings or their ambient conditions are missing.
    /// </summary>
    public AmbientConditionsMotor AmbientConditionsMotor => this.Axis?.GetPortfolioSettings()?.GetAmbientConditions4Motor();

    public SZDouble? AirGapDimSpec => this.Axis?.GetMotor()?.GetAirGap();

    public ILinearMotorDetailsControllerStrategy ControllerStrategy { get; }

    private IControllerStateMachine ControllerStateMachine { get; }

    /// <summary>
    /// Starts true so the details count as pending until the strategy reports a state.
    /// </summary>
    public bool IsPending { get; private set; } = true;

    public LinearMotorDetailsController(
      ILinearMotorDetailsControllerStrategyFactory linearMotorDetailsControllerStrategyFactory,
      IReadOnlyAxis axis,
      IChangeObserver changeObserver,
      bool considerOptions,
      bool useSelectedBaseTypeFromPersistence)
    {
      if (linearMotorDetailsControllerStrategyFactory == null)
        throw new ArgumentNullException(nameof (linearMotorDetailsControllerStrategyFactory));
      this.Axis = axis;
      (ILinearMotorDetailsControllerStrategy controllerStrategy, IControllerStateMachine controllerStateMachine) = linearMotorDetailsControllerStrategyFactory.Create(axis, changeObserver, considerOptions, useSelectedBaseTypeFromPersistence);
      this.ControllerStrategy = controllerStrategy;
      this.ControllerStateMachine = controllerStateMachine;
    }

    public void Initialize()
    {
      this.ControllerStrategy.ResultChanged += new EventHandler(this.OnServiceResultChanged);
      this.ControllerStateMachine.Initialize();
    }

    public void Deinitialize()
    {
      // Removing with a new delegate works because delegates compare equal by target and method.
      this.ControllerStrategy.ResultChanged -= new EventHandler(this.OnServiceResultChanged);
      this.ControllerStateMachine.Deinitialize();
    }

    private void OnServiceResultChanged(object sender, EventArgs e)
    {
      SearchServiceState serviceState = this.ControllerStrategy.ServiceState;
      // IsPending turns false only for ServiceSucceeded; any other state, failures included,
      // leaves it true.
      this.IsPending = serviceState != SearchServiceState.ServiceSucceeded && serviceState != SearchServiceState.ServiceSucceeded;
      EventHandler detailsChanged = this.DetailsChanged;
      if (detailsChanged == null)
        return;
      detailsChanged((object) this, new EventArgs());
    }

    public event EventHandler DetailsChanged;

    public bool ErrorOccurred { get; private set; }

    public void SetMotorToShowDetails(
      LinearMotorProductDataId dataId,
      int? freqConvSeriesId,
      bool useSelectedBaseTypeFromPersistence,
      bool considerOptions)
    {
      // A missing converter series id is passed on as -1.
      this.ControllerStrategy.SetMotorToShowDetails(dataId, freqConvSeriesId.GetValueOrDefault(-1), useSelectedBaseTypeFromPersistence, considerOptions);
    }
  }
}

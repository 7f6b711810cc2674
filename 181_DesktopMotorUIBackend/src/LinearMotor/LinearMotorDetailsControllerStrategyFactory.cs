/*
 * Creates the pair of objects behind linear-motor details: a LinearMotorDetailsControllerStrategy
 * and a ControllerStateMachine bound to the details service and that strategy. The service,
 * data-provider factories, default-factors service and logger are given once at construction. Each
 * Create call makes a new strategy from the per-call axis, observer and flags, together with a
 * state machine sharing that strategy, and returns both as a tuple. Neither object is started
 * here; LinearMotorDetailsController.Initialize starts the state machine.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
  public class LinearMotorDetailsControllerStrategyFactory : ILinearMotorDetailsControllerStrategyFactory
  {
    private IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> GetLinearMotorDetails { get; }

    public IConverterDataProviderFactory ConverterDataProviderFactory { get; }

    public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

    public ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; }

    public IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> GetDefaultFactorsForSimpleSelection { get; }

    /// <summary>
    /// Null when no logging was supplied, because the null-conditional call yields null; the state
    /// machine then receives a null logger.
    /// </summary>
    private ISizerLogger Logger { get; }

    public LinearMotorDetailsControllerStrategyFactory(
      IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> getLinearMotorDetails,
      IConverterDataProviderFactory converterDataProviderFactory,
      IConfigurationResultsProviderFactory configurationResultsProviderFactory,
      ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
      IAxisDataForMotorFactory axisDataForMotorFactory,
      IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelection,
      ISizerLogging logging)
    {
      this.GetLinearMotorDetails = getLinearMotorDetails;
      this.ConverterDataProviderFactory = converterDataProviderFactory;
      this.ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
      this.LoadProviderFactory = loadProviderFactory;
      this.AxisDataForMotorFactory = axisDataForMotorFactory;
      this.GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
      this.Logger = logging?.GetLogger("Controller");
    }

    public (ILinearMotorDetailsControllerStrategy, IControllerStateMachine) Create(
      IReadOnlyAxis axis,
      IChangeObserver changeObserver,
      bool considerOptions,
      bool useSelectedBaseTypeFromPersistence)
    {
      // Each call gets its own strategy, so the selected motor id and flags are not shared between
      // details controllers.
      LinearMotorDetailsControllerStrategy strategy = new LinearMotorDetailsControllerStrategy(axis, changeObserver, considerOptions, useSelectedBaseTypeFromPersistence, this.ConverterDataProviderFactory, this.ConfigurationResultsProviderFactory, this.LoadProviderFactory, this.AxisDataForMotorFactory, this.GetDefaultFactorsForSimpleSelection);
      // The details service and the strategy are paired here; the strategy is passed as the
      // IControllerStrategy through which input is read and state and results are set.
      ControllerStateMachine<IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>, GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> controllerStateMachine = new ControllerStateMachine<IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>, GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>(this.GetLinearMotorDetails, (IControllerStrategy<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult>) strategy, this.Logger);
      return ((ILinearMotorDetailsControllerStrategy) strategy, (IControllerStateMachine) controllerStateMachine);
    }
  }
}

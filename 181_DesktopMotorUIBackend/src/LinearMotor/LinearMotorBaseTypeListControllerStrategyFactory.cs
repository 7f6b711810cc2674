/*
 * Creates, for one axis, the strategy that feeds the suitable-linear-motor search together with
 * the state machine that runs that search. The primary-constructor arguments are kept as
 * properties and reused by every Create call. The controller subscribes to the returned strategy's
 * ResultChanged event and drives the returned state machine through Initialize and Deinitialize.
 */
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class LinearMotorBaseTypeListControllerStrategyFactory(IChangeObserver changeObserver, ILoadDataProviderForLinearMotorsFactory loadProviderFactory, IConverterDataProviderFactory converterDataProviderFactory, IAxisDataForMotorFactory axisDataFactory, IServiceBase<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult> findSuitableLinearMotors, ISizerLogging logging)
        : ILinearMotorBaseTypeListControllerStrategyFactory
    {
        private IChangeObserver ChangeObserver { get; } = changeObserver;
        private ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; } = loadProviderFactory;
        private IConverterDataProviderFactory ConverterDataProviderFactory { get; } = converterDataProviderFactory;
        private IAxisDataForMotorFactory AxisDataFactory { get; } = axisDataFactory;
        private IServiceBase<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult> FindSuitableLinearMotors { get; } = findSuitableLinearMotors;
        /// <summary>
        /// Logger for the "Controller" category; it stays null when no logging service is given.
        /// </summary>
        private ISizerLogger? Logger { get; } = logging?.GetLogger("Controller");

        /// <summary>
        /// Each call returns a new pair, and the state machine is bound to this strategy and to the
        /// shared find-motors service.
        /// </summary>
        public (IControllerStrategyResult<FindSuitableLinearMotorsResult> controllerStrategy, IControllerStateMachine stateMachine) Create(IAxis axis)
        {
            var strategy = new SuitableLinearMotorsControllerStrategy(axis, ChangeObserver, ConverterDataProviderFactory, LoadProviderFactory, AxisDataFactory);
            var stateMachine = new ControllerStateMachine<IServiceBase<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult>, FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult>(FindSuitableLinearMotors, strategy, Logger);
            return (strategy, stateMachine);
        }
    }
}

/*
 * Builds, per axis, a ramp-up controller strategy paired with a state machine that runs the shared
 * ramp-up calculation service through that strategy. The calculation service, calculator factory
 * and logger are held once and passed into every pair it creates.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_CalculateRampUp;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Common.UI.Backend.Controller.RampUp
{
    public class RampUpControllerStrategyFactory : IRampUpControllerStrategyFactory
    {
        private ISS_CalculateRampUp CalculateRampUp { get; }
        private IRampUpCalculatorFactory RampUpCalculatorFactory { get; }
        public ISizerLogger? Logger { get; }

        public RampUpControllerStrategyFactory(
            ISS_CalculateRampUp calculateRampUp,
            IRampUpCalculatorFactory rampUpCalculatorFactory,
            ISizerLogging? logging)
        {
            CalculateRampUp = calculateRampUp;
            RampUpCalculatorFactory = rampUpCalculatorFactory;
            // Logger is null when no logging is supplied, and the state machine then receives
            // null.
            Logger = logging?.GetLogger("Controller");
        }

        /// <summary>
        /// Each call makes a fresh strategy bound to the given axis and observer and hands that
        /// same instance to the new state machine, so the two tuple items belong together.
        /// </summary>
        public (IRampUpControllerStrategy, IControllerStateMachine) Create(IReadOnlyAxis axis, IChangeObserver changeObserver)
        {
            var controllerStrategy = new RampUpControllerStrategy(axis, changeObserver, RampUpCalculatorFactory);
            var stateMachine = new ControllerStateMachine<ISS_CalculateRampUp, CalculateRampUpInput, CalculateRampUpResult>(
                CalculateRampUp,
                controllerStrategy,
                Logger);
            return (controllerStrategy, stateMachine);
        }
    }
}

/*
 * Pairs a linear-motor requirements strategy with a controller state machine that runs the shared
 * requirements service through that strategy. The constructor stores the injected dependencies
 * once. Each Create call then builds a new strategy and state machine for the given axis. The
 * service, change observer, load data provider factory and logger are shared by every pair this
 * factory produces.
 */
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Motor.UI.Backend.LinearMotor
{
    public class LinearRequirementsControllerStrategyFactory : ILinearRequirementsControllerStrategyFactory
    {
        public LinearRequirementsControllerStrategyFactory(ILoadDataProviderForLinearMotorsFactory loadDataProviderFactory,
            IServiceBase<GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult> ssGetApplicationRequirements,
            IChangeObserver changeObserver,
            ISizerLogging logging)
        {
            LoadDataProviderFactory = loadDataProviderFactory;
            GetApplicationRequirements = ssGetApplicationRequirements;
            ChangeObserver = changeObserver;
            // The null-conditional call leaves Logger null when no logging is injected, and that
            // null is then passed to every state machine built by Create.
            Logger = logging?.GetLogger("Controller");
        }
        
        public (IControllerStrategyResult<GetLinearApplicationRequirementsResult>, IControllerStateMachine) Create(IReadOnlyAxis axis)
        {
            // The strategy gets the axis, the shared change observer and the load data provider
            // factory; the requirements service itself goes only to the state machine.
            var strategy = new LinearRequirementsControllerStrategy(axis,
                                                                    ChangeObserver,
                                                                    LoadDataProviderFactory);
            // The same strategy instance goes into the state machine and into the returned tuple,
            // so the caller and the state machine work on one object.
            var stateMachine = new ControllerStateMachine<IServiceBase<GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult>, GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult>(GetApplicationRequirements, strategy, Logger);

            return (strategy, stateMachine);
        }

        private ILoadDataProviderForLinearMotorsFactory LoadDataProviderFactory { get; }
        private IServiceBase<GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult> GetApplicationRequirements { get; }
        private IChangeObserver ChangeObserver { get; }
        private ISizerLogger Logger { get; }
        
    }
}

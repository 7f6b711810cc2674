/*
 * Builds, for a given axis, a requirements strategy paired with a ControllerStateMachine bound to
 * the application-requirements service. The service, change observer and logger are injected once
 * and shared by every pair the factory creates, while each strategy is tied to the axis passed in.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetApplicationRequirements;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.Common
{
    public class RequirementsControllerStrategyFactory : IRequirementsControllerStrategyFactory
    {
        private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
        private IServiceBase<GetApplicationRequirementsInput, GetApplicationRequirementsResult> GetApplicationRequirements { get;  }
        private IChangeObserver ChangeObserver { get; }
        private ISizerLogger Logger { get; }

        public RequirementsControllerStrategyFactory(
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IServiceBase<GetApplicationRequirementsInput, GetApplicationRequirementsResult> ssGetApplicationRequirements,
            IChangeObserver changeObserver,
            ISizerLogging logging)
        {
            LoadDataProviderFactory = loadDataProviderFactory;
            GetApplicationRequirements = ssGetApplicationRequirements;
            ChangeObserver = changeObserver;
            // Logger stays null when no logging provider is given; otherwise it is taken under the
            // name "Controller".
            Logger = logging?.GetLogger("Controller");
        }

        public (IControllerStrategyResult<GetApplicationRequirementsResult> findOrderNumberStrategy, IControllerStateMachine findOrderNumberStateMachine) Create(IReadOnlyAxis axis)
        {
            // Nothing is cached, so calling Create twice for the same axis yields two independent
            // strategy and state machine pairs.
            var controllerStrategy = new RequirementsControllerStrategy(axis, ChangeObserver, LoadDataProviderFactory);
            var controllerStateMachine = new ControllerStateMachine<IServiceBase<GetApplicationRequirementsInput, GetApplicationRequirementsResult>, GetApplicationRequirementsInput, GetApplicationRequirementsResult>(GetApplicationRequirements, controllerStrategy, Logger);
            
            // The returned strategy is the same instance passed to the state machine, not a copy.
            return (controllerStrategy, controllerStateMachine);
        }
    }
}

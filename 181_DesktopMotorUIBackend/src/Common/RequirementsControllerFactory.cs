/*
 * Creates a new RequirementsController on each call for the given read-only axis. It passes along
 * the change observer and the requirements strategy factory it holds, so every controller it
 * creates shares both. The factory holds no other state.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Backend.Common;

public class RequirementsControllerFactory : IRequirementsControllerFactory
{
    private IRequirementsControllerStrategyFactory RequirementsControllerStrategyFactory { get; }
    private IChangeObserver ChangeObserver { get; }

    public RequirementsControllerFactory(IRequirementsControllerStrategyFactory requirementsControllerStrategyFactory, IChangeObserver changeObserver)
    {
        RequirementsControllerStrategyFactory = requirementsControllerStrategyFactory;
        ChangeObserver = changeObserver;
    }

    public IRequirementsForMotorController<RequirementsForMotor> Create(IReadOnlyAxis readOnlyAxis)
    {
        return new RequirementsController(readOnlyAxis, ChangeObserver, this.RequirementsControllerStrategyFactory);
    }
}

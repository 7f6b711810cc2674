/*
 * Creates a LinearRequirementsController for a read-only axis, giving every created controller the
 * same strategy factory and change observer.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <inheritdoc />
public class LinearRequirementsControllerFactory : ILinearRequirementsControllerFactory
{
    private ILinearRequirementsControllerStrategyFactory RequirementsControllerStrategyFactory { get; }
    private IChangeObserver ChangeObserver { get; }

    /// <inheritdoc />
    public LinearRequirementsControllerFactory(
        ILinearRequirementsControllerStrategyFactory requirementsControllerStrategyFactory,
        IChangeObserver changeObserver)
    {
        RequirementsControllerStrategyFactory = requirementsControllerStrategyFactory;
        ChangeObserver = changeObserver;
    }

    /// <inheritdoc />
    public IRequirementsForMotorController<RequirementsForLinearFeeder> Create(IReadOnlyAxis readOnlyAxis)
    {
        // A new controller is built on each call; the axis is the only per-call argument.
        return new LinearRequirementsController(readOnlyAxis, ChangeObserver, RequirementsControllerStrategyFactory);
    }
}

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.UI.Backend.Alien;

/// <summary>
/// Defines a controller factory to handle the navigation between UI pages regrading AlienMotor objects.
/// </summary>
public class ControllerFactory : IControllerFactory
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ControllerFactory"/> class.
    /// </summary>
    /// <param name="dBAdapterForOtherMotors">The instance of <see cref="IDBAdapterForOtherMotors"/>.</param>
    /// <param name="changeObserver">The instance of <see cref="IChangeObserver"/>.</param>
    public ControllerFactory(IDBAdapterForOtherMotors dBAdapterForOtherMotors, IChangeObserver changeObserver, IDetailsControllerStrategyFactory detailsControllerStrategyFactory, ISizerGlobalization globalization)
    {
        // Dependencies are shared by every controller this factory creates; only the axis differs
        // per Create call.
        DBAdapterForOtherMotors = dBAdapterForOtherMotors;
        ChangeObserver = changeObserver;
        DetailsControllerStrategyFactory = detailsControllerStrategyFactory;
        Globalization = globalization;
    }

    /// <inheritdoc/>
    public IDBAdapterForOtherMotors DBAdapterForOtherMotors { get; }

    /// <inheritdoc/>
    public IChangeObserver ChangeObserver { get; }

    private IDetailsControllerStrategyFactory DetailsControllerStrategyFactory { get; }

    /// <inheritdoc />
    public ISizerGlobalization Globalization { get; }

    /// <inheritdoc/>
    public IAlienMotorController Create(IAxis axis)
    {
        // The returned controller is not initialized; the caller must call Initialize before use
        // and Deinitialize afterwards.
        return new AlienMotorController(DBAdapterForOtherMotors, axis, ChangeObserver, DetailsControllerStrategyFactory, Globalization);
    }
}

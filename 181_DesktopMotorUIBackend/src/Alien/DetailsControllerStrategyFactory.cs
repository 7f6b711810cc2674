/*
 * Builds, per axis, a details strategy and a controller state machine that share it. The service,
 * change observer and converter data provider factory given to the constructor are reused by every
 * pair, while each Create call makes a new strategy bound to that axis. The caller gets the
 * strategy as the result view together with the state machine that drives it.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Backend.Alien;

public class DetailsControllerStrategyFactory : IDetailsControllerStrategyFactory
{
    private IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> GetAlienMotorDetails { get; }
    private IChangeObserver Observer { get; }
    private IConverterDataProviderFactory ConverterDataProviderFactory { get; }
    private ISizerLogger? Logger { get; }

    public DetailsControllerStrategyFactory(
        IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> getAlienMotorDetails,
        IChangeObserver observer,
        IConverterDataProviderFactory converterDataProviderFactory,
        ISizerLogging logging)
    {
        GetAlienMotorDetails = getAlienMotorDetails;
        Observer = observer;
        ConverterDataProviderFactory = converterDataProviderFactory;
        // Logger stays null when no logging is supplied; the state machine receives it as is.
        Logger = logging?.GetLogger("Controller");
    }

    public (IControllerStrategyResult<GetAlienMotorDetailsResult> getDetailsControllerStrategy, IControllerStateMachine stateMachine) Create(IAxis axis)
    {
        var strategy = new DetailsControllerStrategy(axis, Observer, ConverterDataProviderFactory);
        // The same strategy instance goes to the state machine as its input source and is returned
        // as the result view, so results the machine sets on it reach the caller.
        var controller = new ControllerStateMachine<IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult>, AlienMotorDetailsAndValidateInput?, GetAlienMotorDetailsResult>(GetAlienMotorDetails, strategy, Logger);

        return (strategy, controller);
    }
}

/*
 * Creates a LinearMotorSelectedBaseTypeController for a given axis. It keeps the dependencies that
 * do not depend on the axis: the details strategy factory, the force-factor service, both provider
 * factories and the change observer. Each controller created here shares these same instances.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// LinearMotorSelectedBaseTypeControllerFactory
/// </summary>
public class LinearMotorSelectedBaseTypeControllerFactory : ILinearMotorSelectedBaseTypeControllerFactory
{
    /// <summary>
    /// The same observer goes to every controller created here, and from there to its details
    /// strategy and factors controller.
    /// </summary>
    private readonly IChangeObserver _changeObserver;
    /// <inheritdoc/>
    public ILinearMotorDetailsControllerStrategyFactory LinearMotorDetailsControllerStrategyFactory { get; }
    /// <inheritdoc/>
    public IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult> GetForceFactorService { get; }
    /// <inheritdoc/>
    public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
    /// <summary>
    /// Private, unlike the other dependencies, and passed only to the controllers created here.
    /// </summary>
    private IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

    /// <inheritdoc/>
    public LinearMotorSelectedBaseTypeControllerFactory(
        ILinearMotorDetailsControllerStrategyFactory linearMotorDetailsControllerStrategyFactory,
        IServiceBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult> getForceFactorService, 
        IConverterDataProviderFactory converterDataProviderFactory, 
        IChangeObserver changeObserver,
        IConfigurationResultsProviderFactory configurationResultsProviderFactory)
    {
        _changeObserver = changeObserver;
        LinearMotorDetailsControllerStrategyFactory = linearMotorDetailsControllerStrategyFactory;
        GetForceFactorService = getForceFactorService;
        ConverterDataProviderFactory = converterDataProviderFactory;
        ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
    }

    /// <inheritdoc/>
    public ILinearMotorSelectedBaseTypeController Create(IAxis axis)
    {
        // Each call builds a new controller with no caching, so callers own its Initialize and
        // Deinitialize; a null strategy factory is only reported here, by the controller's
        // constructor.
        return new LinearMotorSelectedBaseTypeController(
            axis, 
            _changeObserver,
            LinearMotorDetailsControllerStrategyFactory, 
            GetForceFactorService,
            ConverterDataProviderFactory,
            ConfigurationResultsProviderFactory);
    }
}

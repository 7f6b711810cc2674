using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// The ramp up controller factory.
/// </summary>
public class RampUpControllerFactory : IRampUpControllerFactory
{
    private readonly IChangeObserver _changeObserver;
    private readonly ISizerGlobalization _globalization;

    public IRampUpControllerStrategyFactory RampUpControllerStrategyFactory { get; }

    public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RampUpControllerFactory"/> class.
    /// </summary>
    /// <param name="rampUpControllerStrategyFactory">
    /// The ramp up controller strategy factory.
    /// </param>
    /// <param name="loadDataProviderFactory">
    /// The load data provider factory.
    /// </param>
    /// <param name="globalization"> The globalization. </param>
    public RampUpControllerFactory(
        IRampUpControllerStrategyFactory rampUpControllerStrategyFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IChangeObserver changeObserver,
        ISizerGlobalization globalization)
    {
        _changeObserver = changeObserver;
        _globalization = globalization;
        RampUpControllerStrategyFactory = rampUpControllerStrategyFactory;
        this.LoadDataProviderFactory = loadDataProviderFactory;
    }

    /// <summary>
    /// Creates a controller.
    /// </summary>
    /// <returns>
    /// The <see cref="IRampUpController"/>.
    /// </returns>
    public IRampUpController Create(IAxis axis)
    {
        return new RampUpController(
            RampUpControllerStrategyFactory,
            axis,
            LoadDataProviderFactory,
            _changeObserver,
            _globalization);
    }
}

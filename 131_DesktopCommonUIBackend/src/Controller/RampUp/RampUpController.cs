using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.ViewDataProvider.RampUp;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// The ramp up controller.
/// </summary>
public class RampUpController : IRampUpController
{
    /// <summary>
    /// Gets the axis.
    /// </summary>
    public IAxis Axis { get; }
    
    /// <summary>
    /// Gets the globalization.
    /// </summary>
    public ISizerGlobalization Globalization { get; }

    /// <summary>
    /// Stays null until Initialize runs; OnServiceResultChanged dereferences it once the service is
    /// no longer pending.
    /// </summary>
    public IRampUpDataProvider RampUpDataProvider { get; private set; }

    private RampUpUserInputController RampUpUserInputController { get; }

    public IRampUpControllerStrategy ControllerStrategy { get; }
        
    /// <summary>
    /// Sets the motor input data.
    /// </summary>
    /// <param name="motorInputData">the input data.</param>
    public void SetMotorInputData(RampUpMotorInputData motorInputData)
    {
        ControllerStrategy.SetMotorInputData(motorInputData);
    }

    /// <summary>
    /// Sets the converter input data.
    /// </summary>
    /// <param name="converterInputData">the converter input data.</param>
    public void SetConverterInputData(RampUpConverterInputData converterInputData)
    {
        ControllerStrategy.SetConverterInputData(converterInputData);
    }

    /// <summary>
    /// Gets the ramp up user input controller.
    /// </summary>
    /// <returns>The <see cref="IRampUpUserInputController"/>.</returns>
    public IRampUpUserInputController GetUpUserInputController()
    {
        return RampUpUserInputController;
    }

    /// <summary>
    /// False when the axis has no converter or no dimensioning specifications.
    /// </summary>
    public bool ShowHintLowOutputFrequency => Axis.GetConverter()?.GetDimensioningSpecifications()?.ConsiderIGBTLowOutputFrequency ?? false;

    /// <summary>
    /// True when the user input controller has no spindle load inertia set.
    /// </summary>
    public bool ShowHintNoLoadTakenIntoAccount => RampUpUserInputController?.LoadInertia4Spindle == null;

    private IControllerStateMachine ControllerStateMachine { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RampUpController"/> class.
    /// </summary>
    /// <param name="rampUpControllerStrategyFactory">
    /// The ramp up controller strategy factory.
    /// </param>
    /// <param name="axis">
    /// The axis.
    /// </param>
    /// <param name="loadDataProviderFactory">
    /// The load data provider factory.
    /// </param>
    /// <param name="globalization">
    /// The globalization.
    /// </param>
    public RampUpController(
        IRampUpControllerStrategyFactory rampUpControllerStrategyFactory,
        IAxis axis,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IChangeObserver changeObserver,
        ISizerGlobalization globalization)
    {
        // Only the strategy factory is null-checked; a null axis fails on the GetRampUpAdapter
        // call just below.
        ArgumentNullException.ThrowIfNull(rampUpControllerStrategyFactory);
        this.Axis = axis;
        this.Globalization = globalization;

        // Built before the strategy so the user input controller and the strategy share the same
        // change observer.
        RampUpUserInputController = new RampUpUserInputController(
            this.Axis.GetRampUpAdapter(),
            this.Axis.GetLoadAdapter(),
            Axis.GetRampUpLoadInfo(),
            loadDataProviderFactory,
            changeObserver);

        (ControllerStrategy, ControllerStateMachine) = rampUpControllerStrategyFactory.Create(axis, changeObserver);
    }

    /// <summary>
    /// Initialize the controller.
    /// </summary>
    public void Initialize()
    {
        // The data provider is created and the handler attached before the state machine starts,
        // so results raised during its start-up have a provider to update.
        RampUpDataProvider = new RampUpDataProvider(Globalization);
        ControllerStrategy.ResultChanged += OnServiceResultChanged;
        
        ControllerStateMachine.Initialize();
    }

    /// <summary>
    /// Deinitialize the controller.
    /// </summary>
    public void Deinitialize()
    {
        // Detaches before stopping the state machine, so results raised during shutdown no longer
        // reach this controller.
        ControllerStrategy.ResultChanged -= OnServiceResultChanged;
        ControllerStateMachine.Deinitialize();
    }

    /// <summary>
    /// Method is called when service result have changed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void OnServiceResultChanged(object sender, EventArgs e)
    {
        // Every state other than succeeded or failed counts as pending; a failed run is both not
        // pending and an error.
        var serviceState = ControllerStrategy.ServiceState;
        IsPending = serviceState != SearchServiceState.ServiceSucceeded
                    && serviceState != SearchServiceState.ServiceFailed;

        ErrorOccurred = serviceState == SearchServiceState.ServiceFailed;

        if (!IsPending)
        {
            // Results are pushed only once the run has finished, including a failed run whose
            // result may be null. A missing gearbox or portfolio setting is treated as a
            // non-geared motor.
            RampUpDataProvider.Update(
                ControllerStrategy.ServiceResult?.RampUpResult,
                Axis.GetPortfolioSettings()?.GetGearBoxForPortfolio()?.MotorTypeIsNonGearedMotor
                ?? true);
        }

        // Raised for pending updates as well, so listeners should check IsPending before reading
        // data.
        ResultChanged?.Invoke(this, new EventArgs());
    }

    /// <summary>
    /// Starts as pending until the first result notification arrives.
    /// </summary>
    public bool IsPending { get; private set; } = true;

    public event EventHandler ResultChanged;

    /// <summary>
    /// Gets a value indicating whether the error has occurred.
    /// </summary>
    public bool ErrorOccurred { get; private set; }

    /// <summary>
    /// Called when [ui settings changed].
    /// </summary>
    public event EventHandler UiSettingsChanged;

    /// <summary>
    /// Gets the UI settings.
    /// </summary>
    /// <returns>The <see cref="RampUpUiSettings"/>.</returns>
    public RampUpUiSettings GetUiSettings()
    {
        return Axis.GetRampUpAdapter().ReadUiSettings();
    }

    /// <summary>
    /// Sets the Ramp up UI settings.
    /// </summary>
    /// <param name="uiSettings">The UI settings.</param>
    public void SetRampUpUiSettings(RampUpUiSettings uiSettings)
    {
        // Writing and notifying are skipped when the stored settings already equal the new ones,
        // which avoids redundant UiSettingsChanged events.
        if (Axis.GetRampUpAdapter().ReadUiSettings().Equals(uiSettings))
        {
            return;
        }

        Axis.GetRampUpAdapter().WriteUiSettings(uiSettings);
        UiSettingsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Gets a value indicating whether this is a non geared motor.
    /// </summary>
    public bool IsNonGearedMotor => Axis.GetPortfolioSettings()?.GetGearBoxForPortfolio()
                                                               ?.MotorTypeIsNonGearedMotor ?? true;
}

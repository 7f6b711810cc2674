using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using System.Globalization;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies
{
  /// <summary>
  /// Controller strategy for basic options to reset the configuration
  /// </summary>
  public class ResetOptionsControllerStrategy : IResetOptionsControllerStrategy,
    IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
  {
    #region Fields

    private readonly IMotorModule _motorModule;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly CultureInfo _culture;

    private IOrderNumbers _orderNumbers;
    private SearchServiceState _state;
    private readonly IAxis _axis;

    #endregion Fields

    /// <summary>
    /// Create new instance of <see cref="ResetOptionsControllerStrategy"/>
    /// </summary>
    /// <param name="axis"></param>
    /// <param name="configInputBuilderFactory"></param>
    /// <param name="culture"></param>
    public ResetOptionsControllerStrategy(IAxis axis,
      IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
      _axis = axis;
      _configInputBuilderFactory = configInputBuilderFactory;
      _culture = culture;
      // The motor module is read once at construction; later changes of the axis's module are not
      // seen here.
      _motorModule = axis.GetMotorModule();
    }

    #region Properties

    /// <summary>
    /// Gets or sets the result of start the configuration command.
    /// </summary>
    public StartConfigurationResult Result { get; private set; }

    /// <summary>
    /// Gets or sets the current state of configuration.
    /// </summary>
    public SearchServiceState State
    {
      get => _state;
      private set
      {
        _state = value;
        StateChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    #endregion Properties

    #region Events

    /// <inheritdoc />
    public event EventHandler InputChanged;

    /// <inheritdoc />
    public event EventHandler ResultChanged;

    /// <inheritdoc />
    public event EventHandler StateChanged;

    #endregion Events

    #region Methods

    /// <inheritdoc />
    public StartConfigurationInput GetInputData()
    {
      // Null until ResetOptions has run, which also makes the inputs report as not validatable.
      if (_orderNumbers == null)
      {
        return null;
      }

      IConfigInputBuilder input = _configInputBuilderFactory.GetMotorModuleInputBuilder(_axis.Id, _orderNumbers, null, this._culture);

      // The reset runs as a reset configuration built from the base-type order numbers that
      // ResetOptions prepared.
      return new StartConfigurationInput(input, ConfigurationUseCase.Reset);
    }

    /// <inheritdoc />
    public ValidationState GetStateOfInputs()
    {
      return _orderNumbers is null ? ValidationState.InputMissing : ValidationState.Valid;
    }

    /// <inheritdoc />
    public void RegisterForEvents()
    {
    }

    /// <inheritdoc />
    public void SetSearchServiceProgress(int progress)
    {
      // Nothing to do
    }

    /// <inheritdoc />
    public void SetSearchServiceResult(StartConfigurationResult result)
    {
      Result = result;

      // The configuration is only saved and ResultChanged only raised for a non-null result and an
      // existing motor module; Result itself is always assigned.
      if (_motorModule != null && result != null)
      {
        // Update order numbers of configurator MotorModule
        _motorModule.SaveConfiguration(result.Configuration);
        ResultChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    /// <inheritdoc />
    public void SetSearchServiceState(SearchServiceState state)
    {
      State = state;
    }

    /// <inheritdoc />
    public void UnregisterFromEvents()
    {
    }

    /// <summary>
    /// Prepares the <see cref="ResetOptionsControllerStrategy"/> to reset the configuration into the initial order number only
    /// </summary>
    public void ResetOptions()
    {
      // take the order number from the MotorModule
      var initialOrderNumber = _motorModule.GetSelectedBaseTypeOrderNumber();
      // The base-type order number is used for both the first and third positions with nothing in
      // between, so the reset starts from the base type alone.
      _orderNumbers = new OrderNumbers(initialOrderNumber, null, initialOrderNumber);

      // fire the event to notify about new input details and changed state
      this.InputChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion Methods
  }
}

/*
 * Holds the base-type data that a start configuration needs and builds the configuration input
 * from it. The caller first passes a base type to StartCalc, which stores it and raises
 * InputChanged. GetStateOfInputs reports InputMissing until a MotorModuleBaseTypeData has been
 * stored, and Valid after that. GetInputData always uses ConfigurationUseCase.Other with null
 * order numbers. State and result arrive through the setters, which raise StateChanged and
 * ResultChanged.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using System.Globalization;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies
{
  /// <summary>
  /// Controller strategy class for drive product start configuration.
  /// </summary>
  public class StartConfigurationControllerStrategy : IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
  {
    #region Fields

    private readonly IReadOnlyAxis _axis;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly CultureInfo _culture;

    private StartConfigurationResult _result;
    private SearchServiceState _state;

    /// <summary>
    /// Set only by StartCalc; it is null until a MotorModuleBaseTypeData has been passed there.
    /// </summary>
    private MotorModuleBaseTypeData _motorModuleBaseTypeData;

    #endregion Fields

    #region Constructor

    /// <summary>
    /// Create new instance of <see cref="StartConfigurationControllerStrategy"/>.
    /// </summary>
    /// <param name="axis"></param>
    /// <param name="configInputBuilderFactory"></param>
    /// <param name="culture"></param>
    public StartConfigurationControllerStrategy(IReadOnlyAxis axis,
      IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
      this._axis = axis;
      this._configInputBuilderFactory = configInputBuilderFactory;
      this._culture = culture;
    }

    #endregion Constructor

    #region Events

    /// <inheritdoc />
    public event EventHandler StateChanged;
    
    /// <inheritdoc />
    public event EventHandler ResultChanged;

    /// <inheritdoc />
    public event EventHandler InputChanged;

    #endregion

    #region Properties
    
    /// <inheritdoc />
    public SearchServiceState StartConfigurationState
    {
      get => _state;
      private set
      {
        _state = value;
        // Raised on every state assignment, even an unchanged one.
        StateChanged?.Invoke(this, EventArgs.Empty);
      }
    }
    
    /// <inheritdoc />
    public StartConfigurationResult StartConfigurationResult
    {
      get => _result;
      private set
      {
        _result = value;
        // Raised on every result assignment, including null.
        ResultChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    #endregion Properties
    
    #region Public methods

    /// <inheritdoc />
    public void RegisterForEvents()
    {
    }

    /// <inheritdoc />
    public void UnregisterFromEvents()
    {
    }

    /// <inheritdoc />
    public StartConfigurationInput GetInputData()
    {
      // Builds input even when no base type is stored; only GetStateOfInputs reports that case.
      return new StartConfigurationInput(
        this._configInputBuilderFactory.GetMotorModuleInputBuilder4StartConfig(this._axis.Id, null, this._motorModuleBaseTypeData, this._culture),
        ConfigurationUseCase.Other);
    }

    /// <inheritdoc />
    public ValidationState GetStateOfInputs()
    {
      // A null base type, including one from a failed cast in StartCalc, counts as missing input.
      return this._motorModuleBaseTypeData is null ? ValidationState.InputMissing : ValidationState.Valid;
    }

    /// <inheritdoc />
    public void SetSearchServiceState(SearchServiceState state)
    {
      this.StartConfigurationState = state;
    }

    /// <inheritdoc />
    public void SetSearchServiceProgress(int progress)
    {
      // Nothing to do
    }

    /// <inheritdoc />
    public void SetSearchServiceResult(StartConfigurationResult result)
    {
      this.StartConfigurationResult = result;
    }

    public void StartCalc<T>(T baseType)
    {
      // The as cast turns any other type into null, so a wrong argument clears the stored base
      // type.
      this._motorModuleBaseTypeData = baseType as MotorModuleBaseTypeData;
      // Fires even when the cast gave null, so listeners re-read the state and see InputMissing.
      this.InputChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion Public methods
  }
}

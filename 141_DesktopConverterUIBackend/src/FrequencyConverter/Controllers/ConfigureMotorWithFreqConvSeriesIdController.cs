/*
 * Runs a motor configuration for a chosen frequency-converter series through two
 * StartMotorWithFreqConvConfigurationControllerStrategy instances: one for the motor and one for
 * an adapter gearbox. ConfigureMotor clears the base-type information, and
 * TriggerMotorConfiguration then loads the updated motor base type. For adapter geared motors it
 * starts the gearbox stage first. When that stage succeeds, its state handler starts the motor
 * stage with a drive-train flag read from the gearbox result. Otherwise it starts the motor stage
 * at once. Strategy results and the motor stage's state are mirrored into properties that raise
 * events only on change, and they arrive only between Initialize and Deinitialize.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class ConfigureMotorWithFreqConvSeriesIdController : IController
{
    private readonly IAxis _axis;
    private readonly StartMotorWithFreqConvConfigurationControllerStrategy _motorConfigurationContext;
    private readonly StartMotorWithFreqConvConfigurationControllerStrategy _adapterGearboxConfigurationContext;
    /// <summary>
    /// Stored by TriggerMotorConfiguration and reused later when the gearbox state handler starts
    /// the motor stage.
    /// </summary>
    private int _freqConvSeriesId;

    private MotorBasetypeInformation? _motorBasetypeInformation;
    private IConfiguration? _motorConfigurationResult;
    private IConfiguration? _adapterGearboxConfigurationResult;
    private readonly IUpdatedMotorBaseTypeProviderFactory _updatedSelectedMotorBaseTypeFactory;
    private readonly IConverterDataProvider _converterDataProvider;


    /// <summary>
    /// Only the motor stage's state is written here, and listeners are notified only when the value
    /// differs.
    /// </summary>
    public SearchServiceState ConfigurationState
    {
        get => _configurationState;
        set
        {
            if (_configurationState != value)
            {
                _configurationState = value;
                ConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Uses reference equality, so a new configuration object with identical content still raises
    /// the event.
    /// </summary>
    public IConfiguration? AdapterGearboxConfigurationResult
    {
        get => _adapterGearboxConfigurationResult;
        set
        {
            if (!ReferenceEquals(_adapterGearboxConfigurationResult, value))
            {
                _adapterGearboxConfigurationResult = value;
                AdapterGearboxConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public IConfiguration? MotorConfigurationResult
    {
        get => _motorConfigurationResult;
        set
        {
            if (!ReferenceEquals(_motorConfigurationResult, value))
            {
                _motorConfigurationResult = value;
                MotorConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// TriggerMotorConfiguration writes the backing field directly, so loading a base type raises
    /// no event there; the event comes from OnMotorConfigurationStateChanged instead.
    /// </summary>
    public MotorBasetypeInformation? MotorBaseTypeInformation
    {
        get => _motorBasetypeInformation;
        set
        {
            if (!EqualityComparer<MotorBasetypeInformation>.Default.Equals(_motorBasetypeInformation, value))
            {
                _motorBasetypeInformation = value;
                MotorBaseTypeInformationChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Queries the axis on every read; the value is not cached.
    /// </summary>
    public bool IsMotorSelected => _axis.IsMotorSelected();


    public event EventHandler? AdapterGearboxConfigurationResultChanged;
    public event EventHandler? MotorConfigurationResultChanged;
    public event EventHandler? MotorBaseTypeInformationChanged;

    public event EventHandler? ConfigurationStateChanged;
    /// <summary>
    /// Reads as succeeded until a motor configuration reports another state.
    /// </summary>
    private SearchServiceState _configurationState = SearchServiceState.ServiceSucceeded;

    public ConfigureMotorWithFreqConvSeriesIdController(IAxis axis, StartMotorWithFreqConvConfigurationControllerStrategy motorConfigurationContext, StartMotorWithFreqConvConfigurationControllerStrategy adapterGearboxConfigurationContext, IUpdatedMotorBaseTypeProviderFactory updatedSelectedMotorBaseTypeFactory, IConverterDataProvider converterDataProvider)
    {
        _axis = axis;
        _updatedSelectedMotorBaseTypeFactory = updatedSelectedMotorBaseTypeFactory;
        _converterDataProvider = converterDataProvider;
        _motorConfigurationContext = motorConfigurationContext;
        _adapterGearboxConfigurationContext = adapterGearboxConfigurationContext;
    }

    public void Initialize()
    {
        _motorConfigurationContext.ResultChanged += OnMotorConfigurationResultChanged;
        _motorConfigurationContext.StateChanged += OnMotorConfigurationStateChanged;

        _adapterGearboxConfigurationContext.ResultChanged += OnAdapterGearboxConfigurationResultChanged;
        _adapterGearboxConfigurationContext.StateChanged += OnAdapterGearboxConfigurationStateChanged;

    }

    public void Deinitialize()
    {
        _motorConfigurationContext.ResultChanged -= OnMotorConfigurationResultChanged;
        _motorConfigurationContext.StateChanged -= OnMotorConfigurationStateChanged;

        _adapterGearboxConfigurationContext.ResultChanged -= OnAdapterGearboxConfigurationResultChanged;
        _adapterGearboxConfigurationContext.StateChanged -= OnAdapterGearboxConfigurationStateChanged;
    }


    /// <summary>
    /// Each call overwrites _freqConvSeriesId and _motorBasetypeInformation, and the stage later
    /// started reads both.
    /// </summary>
    private void TriggerMotorConfiguration(int freqConvSeriesId)
    {
        _freqConvSeriesId = freqConvSeriesId;

        var gearboxPortfolio = _axis.GetPortfolioSettings().GetGearBoxForPortfolio();

        // Returning here leaves _freqConvSeriesId updated, but starts no configuration.
        if (_axis.IsAxisWithAlienMotor())
        {
            // We don't start the configuration with any alien motor (like direct input)
            return;
        }

        var updatedMotorBaseTypeFactory = _updatedSelectedMotorBaseTypeFactory.Create(
            _axis.Id,
            _freqConvSeriesId,
            _converterDataProvider
        );

        // Sets the field without the setter, so no MotorBaseTypeInformationChanged is raised yet.
        _motorBasetypeInformation = updatedMotorBaseTypeFactory.GetUpdatedSelectedMotorBaseType();

        // Only the gearbox stage starts here; the motor stage waits for
        // OnAdapterGearboxConfigurationStateChanged to see success.
        if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
        {
            _adapterGearboxConfigurationContext.StartConfiguration(Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.DetailedConfigurationProductType.GearBoxForAdapterGearedMotor, _motorBasetypeInformation, _freqConvSeriesId);
        }
        else
        {
            // NonGearedMotor is used unless the portfolio marks a direct gearbox motor. With
            // neither gearbox flag set, the type stays NonGearedMotor.
            var detailedConfigurationProductType = Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.DetailedConfigurationProductType.NonGearedMotor;
            if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
            {
                detailedConfigurationProductType = Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.DetailedConfigurationProductType.GearedMotor;
            }
            _motorConfigurationContext.StartConfiguration(detailedConfigurationProductType, _motorBasetypeInformation, _freqConvSeriesId);
        }
    }


    private void OnAdapterGearboxConfigurationResultChanged(object? sender, EventArgs e)
    {
        if (_adapterGearboxConfigurationContext == null)
        {
            return; // Kontext nicht verfÃ¼gbar
        }

        AdapterGearboxConfigurationResult = _adapterGearboxConfigurationContext.StartConfigResult.Configuration;
    }

    private void OnAdapterGearboxConfigurationStateChanged(object? sender, EventArgs e)
    {
        if (_adapterGearboxConfigurationContext == null)
        {
            return;
        }

        // Requires success and loaded base-type data. The null-forgiving read below relies on the
        // gearbox ResultChanged handler having already stored a configuration.
        if (_adapterGearboxConfigurationContext.StartConfigState == SearchServiceState.ServiceSucceeded && _motorBasetypeInformation != null)
        {
            // The gearbox configuration's drive-train consequence is passed into the motor stage
            // as its extra argument.
            var isDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(AdapterGearboxConfigurationResult!.ConfigConsequence, ConfigurationConsequenceList.IsDriveTrain);

            _motorConfigurationContext.StartConfiguration(Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.DetailedConfigurationProductType.MotorForAdapterGearedMotor, _motorBasetypeInformation, _freqConvSeriesId, isDriveTrain);
        }
    }

    private void OnMotorConfigurationResultChanged(object? sender, EventArgs e)
    {
        if (_motorConfigurationContext == null)
        {
            return; // Kontext nicht verfÃ¼gbar
        }

        MotorConfigurationResult = _motorConfigurationContext.StartConfigResult.Configuration;
    }


    private void OnMotorConfigurationStateChanged(object? sender, EventArgs e)
    {
        if (_motorConfigurationContext == null)
        {
            return;
        }

        if (_motorConfigurationContext.StartConfigState == SearchServiceState.ServiceSucceeded && _motorBasetypeInformation != null)
        {
            // Raised here because the base-type field was set without its setter. Listeners learn
            // of the new base type only once the motor stage succeeds.
            MotorBaseTypeInformationChanged?.Invoke(this, EventArgs.Empty);

        }

        // Set after the base-type event, so listeners see the new base type before the state
        // change.
        ConfigurationState = _motorConfigurationContext.StartConfigState;
    }

    public void ConfigureMotor(int freqConvSeriesId)
    {
        // Going through the setter raises MotorBaseTypeInformationChanged when a value was
        // present, so listeners clear their data before the new run.
        MotorBaseTypeInformation = null;
        TriggerMotorConfiguration(freqConvSeriesId);
    }
}

/*
 * Strategy that prepares the input for a start configuration of a motor, geared motor or adapter
 * gearbox with a frequency converter, and republishes the search service's state and result as
 * events. StartConfiguration stores the product type, the motor base type, the converter series id
 * and the drive-train flag, then raises InputChanged. GetInputData turns the stored product type
 * into one of four config input builders for the axis. GetStateOfInputs reports missing input
 * until a motor base type has been supplied. SetSearchServiceState and SetSearchServiceResult
 * raise StateChanged and ResultChanged on every call, even for unchanged values.
 */
using System;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

public class StartMotorWithFreqConvConfigurationControllerStrategy : IControllerStrategy<StartConfigurationInput, StartConfigurationResult>
{
    private readonly IAxis _axis;
    private readonly CultureInfo _culture;
    private StartConfigurationResult _result;
    private SearchServiceState _state;
    /// <summary>
    /// Selects the builder in GetInputData; until StartConfiguration runs, it holds the enum's
    /// default value.
    /// </summary>
    private DetailedConfigurationProductType _detailedConfigurationProductType;
    private MotorBasetypeInformation _motorBasetypeInformation;
    private bool _isDriveTrain;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    /// <summary>
    /// Passed to every builder except the one for MotorForAdapterGearedMotor.
    /// </summary>
    private int _converterSeriesIdToBeSelected;

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public SearchServiceState StartConfigState
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationResult StartConfigResult
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartMotorWithFreqConvConfigurationControllerStrategy(IAxis axis, IDBAdapterForFreqConv dbAdapterForFreqConv,
        IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
        _axis = axis;
        _culture = culture;
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    public void RegisterForEvents() { }

    public void UnregisterFromEvents() { }

    public StartConfigurationInput GetInputData()
    {
        ConfigInput4DriveTrainFlag driveTrainInput = null;
        // The drive-train flag only matters for MotorForAdapterGearedMotor, the only branch that
        // passes it on; for every other product type, isDriveTrain is ignored.
        if (_detailedConfigurationProductType == DetailedConfigurationProductType.MotorForAdapterGearedMotor)
        {
            driveTrainInput = new ConfigInput4DriveTrainFlag(_isDriveTrain);
        }
        IConfigInputBuilder configInputBuilder;
        
        // Example: after StartConfiguration(GearBoxForAdapterGearedMotor, info, 5, true), this
        // calls CreateForAdapterGearbox4SelectConverter with the axis id and 5, and the true
        // drive-train flag is not used.
        switch (_detailedConfigurationProductType)
        {
            case DetailedConfigurationProductType.GearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForGearedMotor4SelectConverter(_axis.Id, _converterSeriesIdToBeSelected, null, _culture);
                break;
            case DetailedConfigurationProductType.MotorForAdapterGearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForMotor(_axis.Id, new[] { driveTrainInput }, _culture);
                break;
            case DetailedConfigurationProductType.GearBoxForAdapterGearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForAdapterGearbox4SelectConverter(_axis.Id, _converterSeriesIdToBeSelected, null, _culture);
                break;
            // Any product type not listed above falls back to the motor builder for converter
            // selection, with the stored series id.
            default:
                configInputBuilder = _configInputBuilderFactory.CreateForMotor4SelectConverter(_axis.Id, _converterSeriesIdToBeSelected, null, _culture);
                break;
        }
        var startConfigurationInput = new StartConfigurationInput(configInputBuilder: configInputBuilder, useCase: ConfigurationUseCase.Other);
        return startConfigurationInput;
    }

    public ValidationState GetStateOfInputs()
    {
        // Only the motor base type is checked; the product type and series id are accepted as
        // given.
        if (_motorBasetypeInformation == null)
        {
            return ValidationState.InputMissing;
        }
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        StartConfigState = state;
    }

    public void SetSearchServiceProgress(int progress) { }

    public void SetSearchServiceResult(StartConfigurationResult result)
    {
        StartConfigResult = result;
    }

    public void StartConfiguration(DetailedConfigurationProductType detailedConfigurationProductType, MotorBasetypeInformation motorBasetypeInformation,
        int converterSeriesIdToBeSelected, bool isDriveTrain = false)
    {
        _detailedConfigurationProductType = detailedConfigurationProductType;
        _motorBasetypeInformation = motorBasetypeInformation;
        _converterSeriesIdToBeSelected = converterSeriesIdToBeSelected;
        _isDriveTrain = isDriveTrain;

        // Listeners of InputChanged can then fetch the new input through GetInputData.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}

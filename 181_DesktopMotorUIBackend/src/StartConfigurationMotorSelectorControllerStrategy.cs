/*
 * Holds the selection made for a start configuration and turns it into the input for a
 * start-configuration search, for one product type fixed at construction. Callers store a base
 * type order number and product data ids through StartCalc or one of its named variants, each of
 * which raises InputChanged. GetStateOfInputs reports Valid once an order number is stored, and
 * GetInputData picks a config input builder that matches the product type. The search side reports
 * back through SetSearchServiceState and SetSearchServiceResult, which update State and Result and
 * raise StateChanged and ResultChanged. The stored fields persist across calls, so a later
 * StartCalc overwrites only the values it carries.
 */
namespace Desktop.Motor.UI.Backend;

using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using System;
using System.ComponentModel;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using System.Globalization;
using Shared.Motor.Infrastructure.Interfaces.Factories;

public class StartConfigurationMotorSelectorControllerStrategy : Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult>
{
    private readonly IAxis _axis;
    private readonly CultureInfo _culture;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

    /// <summary>
    /// The result and the selection fields below start as null despite their non-nullable types.
    /// They stay null until SetSearchServiceResult or a StartCalc call assigns them.
    /// </summary>
    private StartConfigurationResult _result = null!;
    private SearchServiceState _state;

    private string _baseTypeOrderNumber = null!;
    private MotorProductDataId _motorProductDataId = null!;
    private LinearMotorProductDataId _linearProductDataId = null!;
    /// <summary>
    /// Read only by GetInputData, and only for MotorForAdapterGearedMotor.
    /// </summary>
    private bool _isDriveTrain = false;

    public event EventHandler? StateChanged;

    public event EventHandler? ResultChanged;

    public event EventHandler? InputChanged;

    public DetailedConfigurationProductType DetailedConfigurationProductType { get; }

    public SearchServiceState State
    {
        get => _state;
        // StateChanged is raised on every assignment, even when the value is unchanged.
        set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationResult Result
    {
        get => _result;
        // Only SetSearchServiceResult assigns this, raising ResultChanged each time.
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public StartConfigurationMotorSelectorControllerStrategy(IAxis axis, DetailedConfigurationProductType detailedConfigurationProductType, CultureInfo culture, IConfigInputBuilderFactory configInputBuilderFactory)
    {
        // Undefined is rejected up front. Any other value missing from the switch in GetInputData
        // falls to its default branch.
        if (detailedConfigurationProductType == DetailedConfigurationProductType.Undefined)
        {
            throw new InvalidEnumArgumentException(nameof(detailedConfigurationProductType));
        }
        _axis = axis;
        DetailedConfigurationProductType = detailedConfigurationProductType;
        _culture = culture;
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    public void RegisterForEvents()
    {
    }

    public void UnregisterFromEvents()
    {
    }

    public StartConfigurationInput GetInputData()
    {
        MotorProductDataId motorProductDataId = _motorProductDataId;

        // The drive-train flag is created only for MotorForAdapterGearedMotor, the single branch
        // below that passes it, so the null-forgiving use there never sees null.
        ConfigInput4DriveTrainFlag? configInput4DriveTrainFlag = null;
        if (DetailedConfigurationProductType == DetailedConfigurationProductType.MotorForAdapterGearedMotor)
        {
            configInput4DriveTrainFlag = new ConfigInput4DriveTrainFlag(_isDriveTrain);
        }

        IConfigInputBuilder configInputBuilder;
        switch (DetailedConfigurationProductType)
        {
            case DetailedConfigurationProductType.NonGearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForMotor4StartConfig(_axis.Id, motorProductDataId, null, _culture);
                break;
            case DetailedConfigurationProductType.GearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForGearedMotor4StartConfig(_axis.Id, motorProductDataId, null, _culture);
                break;
            case DetailedConfigurationProductType.MotorForAdapterGearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForMotor4StartConfig(_axis.Id, motorProductDataId, new IConfigInputFromController[] { configInput4DriveTrainFlag! }, _culture);
                break;
            case DetailedConfigurationProductType.LinearMotor:
                // Only this branch reads _linearProductDataId. If no StartCalcLinearMotor call has
                // stored one, it is still null here.
                configInputBuilder = _configInputBuilderFactory.CreateForLinearMotor4StartConfig(_axis.Id, _linearProductDataId, null, _culture);
                break;
            case DetailedConfigurationProductType.GearBoxForAdapterGearedMotor:
                configInputBuilder = _configInputBuilderFactory.CreateForAdapterGearbox4StartConfig(_axis.Id, motorProductDataId, null, _culture);
                break;
            // Any other product type is built as a plain motor, the same as NonGearedMotor.
            default:
                configInputBuilder = _configInputBuilderFactory.CreateForMotor4StartConfig(_axis.Id, motorProductDataId, null, _culture);
                break;
        }

        return new StartConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
    }

    public ValidationState GetStateOfInputs()
    {
        // Only the order number decides validity; the product data ids are not checked. For
        // example, after StartCalcNonGearedMotor("A", null) this returns Valid.
        if (_baseTypeOrderNumber == null)
        {
            return ValidationState.NotValid;
        }
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    /// <summary>
    /// Progress reports are discarded; no field or event records them.
    /// </summary>
    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(StartConfigurationResult result)
    {
        Result = result;
    }

    /// <summary>
    /// The interface form of the named StartCalc methods: base type order number and motor product
    /// data id, then a linear product data id or the drive-train flag.
    /// </summary>
    public void StartCalc(params object[] args)
    {
        // Dispatch uses the type of the third argument. ("A", id, linearId) goes to the linear
        // path, ("A", id, true) to the adapter geared path with isDriveTrain true, and ("A", id)
        // to the non-geared path, which stores the same fields as StartCalcGearedMotor. A wrong
        // type in the first two slots throws InvalidCastException, and fewer than two arguments
        // throws IndexOutOfRangeException.
        if (args.Length > 2 && args[2] is LinearMotorProductDataId linearProductDataId)
            StartCalcLinearMotor((string)args[0], (MotorProductDataId)args[1], linearProductDataId);
        else if (args.Length > 2 && args[2] is bool isDriveTrain)
            StartCalcAdapterGearedMotor((string)args[0], (MotorProductDataId)args[1], isDriveTrain);
        else
            StartCalcNonGearedMotor((string)args[0], (MotorProductDataId)args[1]);
    }

    public void StartCalcNonGearedMotor(string baseTypeOrderNumber, MotorProductDataId motorProductDataId)
    {
        // The linear id and drive-train flag from earlier calls are left as they were.
        _baseTypeOrderNumber = baseTypeOrderNumber;
        _motorProductDataId = motorProductDataId;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public void StartCalcLinearMotor(string baseTypeOrderNumber, MotorProductDataId motorProductDataId, LinearMotorProductDataId linearProductDataId)
    {
        _baseTypeOrderNumber = baseTypeOrderNumber;
        _motorProductDataId = motorProductDataId;
        _linearProductDataId = linearProductDataId;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public void StartCalcGearedMotor(string baseTypeOrderNumber, MotorProductDataId motorProductDataId)
    {
        _baseTypeOrderNumber = baseTypeOrderNumber;
        _motorProductDataId = motorProductDataId;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public void StartCalcAdapterGearedMotor(string baseTypeOrderNumber, MotorProductDataId motorProductDataId, bool isDriveTrain = false)
    {
        _baseTypeOrderNumber = baseTypeOrderNumber;
        _motorProductDataId = motorProductDataId;
        // When isDriveTrain is omitted it is stored as false, replacing any earlier true.
        this._isDriveTrain = isDriveTrain;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}

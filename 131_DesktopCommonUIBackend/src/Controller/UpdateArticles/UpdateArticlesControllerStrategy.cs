/*
 * Turns motor, gearbox and converter article inputs set by a caller into updateable articles for
 * an update-articles service, and holds the state and result the service reports back. Assigning
 * State or Result raises StateChanged or ResultChanged, and StartCalc raises InputChanged so
 * listeners can fetch GetInputData. The motor-side articles take one of three shapes (drive
 * system, drive train or plain motor), chosen by the constructor flags. InvalidateArticleInput
 * clears all inputs, after which GetStateOfInputs reports Failed and GetInputData yields an empty
 * list.
 */
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.ApplicationServices.General;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using IConfigurator = Siemens.Sizer.ConfigurationEngineInterface.IConfigurator;
using System.Collections.Generic;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles;

public class UpdateArticlesControllerStrategy : IUpdateArticleControllerStrategy
{
    private UpdateArticlesResult _result;
    private SearchServiceState _state;
    public UpdateArticlesResult Result
    {
        get => _result;
        // Raises ResultChanged on every assignment, even when the same result is set again.
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public SearchServiceState State
    {
        get => _state;
        // Raises StateChanged on every assignment, so repeated identical states still notify
        // listeners.
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public IEnumerable<IConfigInputFromController> ConfigInputFromController { get; set; }
    public ICreateUpdateableArticleInput[] MotorArticleInput { get; set; }
    public ICreateUpdateableArticleInput[] GearboxArticleInput { get; set; }
    public ICreateUpdateableArticleInput[] ConverterArticleInput { get; set; }
    private IReadOnlyMotor ReadOnlyMotor { get; }
    private IReadOnlyIdentifiable ConverterId { get; }
    private IConfigurator Configurator { get; }
    /// <summary>
    /// Checked before IsDriveTrain in CreateUpdateableArticle, so when both flags are true the
    /// drive system shape wins.
    /// </summary>
    private bool IsDriveSystem { get; }

    private bool IsDriveTrain { get; }

    public UpdateArticlesControllerStrategy(IReadOnlyMotor readOnlyMotor, IReadOnlyIdentifiable readOnlyConverter, IConfigurator configurator)
    {
        ReadOnlyMotor = readOnlyMotor;
        ConverterId = readOnlyConverter;
        Configurator = configurator;

        IsDriveSystem = false;
        IsDriveTrain = false;
    }

    /// <summary>
    /// The chained constructor first sets both flags to false; the body then overwrites them with
    /// the passed values.
    /// </summary>
    public UpdateArticlesControllerStrategy(IReadOnlyMotor readOnlyMotor, IReadOnlyIdentifiable readOnlyConverter, IConfigurator configurator, bool isDriveSystem, bool isDriveTrain) : this(readOnlyMotor, readOnlyConverter, configurator)
    {
        IsDriveSystem = isDriveSystem;
        IsDriveTrain = isDriveTrain;
    }
    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public void RegisterForEvents()
    {
    }

    public void UnregisterFromEvents()
    {
    }

    /// <summary>
    /// Example: with motor id "M1", IsDriveTrain true and two motor builders, the motor part is one
    /// drive train article from the first builder only, followed by one gearbox article per gearbox
    /// builder and one converter article per converter builder.
    /// </summary>
    public UpdateArticlesInput GetInputData()
    {
        var updatableArticles = Array.Empty<IUpdateableArticle>();
        var updatableArticlesGearbox = Array.Empty<IUpdateableArticle>();
        var deviceId = ReadOnlyMotor?.Id;

        // A null or blank motor id leaves both motor and gearbox arrays empty, even when inputs
        // for them are set.
        if (!string.IsNullOrWhiteSpace(deviceId))
        {
            updatableArticles = CreateUpdateableArticle(MotorArticleInput, deviceId);
            updatableArticlesGearbox = CreateUpdateableArticleGearbox(GearboxArticleInput, deviceId);
        }

        var deviceIdConverter = ConverterId?.Id;
        // Converter articles are built regardless of the motor id, with a null device id when
        // ConverterId is null.
        var updatableArticlesConverter = CreateUpdateableArticleConverter(ConverterArticleInput, deviceIdConverter);

        var listOfUpdateableArticles = new List<IUpdateableArticle>();
        // The motor path may return null or an array holding a null entry, so null and empty
        // arrays and null entries are all skipped here.
        if (updatableArticles is { Length: > 0 })
        {
            listOfUpdateableArticles.AddRange(updatableArticles.Where(a => a != null));
        }
        if (updatableArticlesGearbox is { Length: > 0 })
        {
            // Gearbox and converter arrays come from Create, which makes exactly one article per
            // builder, so they are added without filtering.
            listOfUpdateableArticles.AddRange(updatableArticlesGearbox);
        }
        if (updatableArticlesConverter is { Length: > 0 })
        {
            listOfUpdateableArticles.AddRange(updatableArticlesConverter);
        }

        return new UpdateArticlesInput
        {
            ListOfArticles = listOfUpdateableArticles, 
        };
    }

    /// <summary>
    /// Only all three inputs being null fails; an empty array counts as set and yields Done.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        if (MotorArticleInput == null && GearboxArticleInput == null && ConverterArticleInput == null)
        {
            return ValidationState.Failed;
        }

        return ValidationState.Done;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
        
    }

    public void SetSearchServiceResult(UpdateArticlesResult result)
    {
        Result = result;
    }

    /// <summary>
    /// Returns null rather than an empty array for null input; GetInputData's pattern check skips
    /// it. An empty, non-null array still reaches the chosen builder.
    /// </summary>
    private IUpdateableArticle[] CreateUpdateableArticle(ICreateUpdateableArticleInput[] configInputBuilder, string deviceId)
    {
        if (configInputBuilder == null)
        {
            return null;
        }

        if (IsDriveSystem)
        {
            return BuildDriveSystemUpdateable(deviceId, configInputBuilder);
        }

        if (IsDriveTrain)
        {
            return BuildDriveTrainUpdateable(deviceId, configInputBuilder);
        }

        return BuildMotorUpdateable(deviceId, configInputBuilder);
    }

    /// <summary>
    /// Each builder contributes the config input for configType, wrapped with the configurator and
    /// an empty string; null or empty builders give an empty array, never null.
    /// </summary>
    private IUpdateableArticle[] Create(ICreateUpdateableArticleInput[] configInputBuilders, string deviceId, ConfigType configType)
    {
        if (configInputBuilders == null || configInputBuilders.Length < 1)
        {
            return Array.Empty<IUpdateableArticle>();
        }

        IUpdateableArticle[] updatableArticles = configInputBuilders
            .Select(x => x.GetConfigInput(configType))
            .Select(x => new UpdateableArticle(x, deviceId, Configurator, string.Empty))
            .ToArray();

        return updatableArticles;
    }

    private IUpdateableArticle[] CreateUpdateableArticleConverter(ICreateUpdateableArticleInput[] configInputBuilder, string deviceId)
    {
        return Create(configInputBuilder, deviceId, ConfigType.Converter);
    }

    private IUpdateableArticle[] CreateUpdateableArticleGearbox(ICreateUpdateableArticleInput[] configInputBuilder, string deviceId)
    {
        return Create(configInputBuilder, deviceId, ConfigType.Gearbox);
    }

    private IUpdateableArticle[] BuildMotorUpdateable(string deviceId, ICreateUpdateableArticleInput[] configInputBuilders)
    {
        return Create(configInputBuilders, deviceId, ConfigType.Motor);
    }

    /// <summary>
    /// Only the first builder's motor and gearbox configs are used; an empty array makes First
    /// throw InvalidOperationException, so callers must supply at least one builder.
    /// </summary>
    private IUpdateableArticle[] BuildDriveTrainUpdateable(string deviceId, ICreateUpdateableArticleInput[] createUpdateableArticleInputForDriveTrain)
    {
        var motorInput = createUpdateableArticleInputForDriveTrain.Select(x => x.GetConfigInput(ConfigType.Motor)).First();
        var gearboxInput = createUpdateableArticleInputForDriveTrain.Select(x => x.GetConfigInput(ConfigType.Gearbox)).First();

        IUpdateableArticle updatabaleDriveTrain = new UpdateableDriveTrainArticle(gearboxInput, motorInput, deviceId, Configurator);

        return new[] { updatabaleDriveTrain };
    }

    private IUpdateableArticle[] BuildDriveSystemUpdateable(string deviceId, ICreateUpdateableArticleInput[] createUpdateableArticleInputForDriveSystem)
    {
        Precondition.IsNotNull(createUpdateableArticleInputForDriveSystem, nameof(createUpdateableArticleInputForDriveSystem));
        IUpdateableArticle? updatableDriveSystem = null;

        // When the motor reports no mounting, the method falls through to return a one-element
        // array whose entry is null.
        var motorMounting = ReadOnlyMotor.GetInverterMounting();
        if (motorMounting != null)
        {
            // Both known mountings are forwarded unchanged; any other value yields an empty array.
            return motorMounting switch
            {
                InverterMounting.MotorMounted => BuildDriveSystemArticle(createUpdateableArticleInputForDriveSystem, deviceId, InverterMounting.MotorMounted),
                InverterMounting.WallMounted => BuildDriveSystemArticle(createUpdateableArticleInputForDriveSystem, deviceId, InverterMounting.WallMounted),
                _ => Array.Empty<IUpdateableArticle>(),
            };
        }

        return new[] { updatableDriveSystem };
    }

    /// <summary>
    /// Pairs the first builder's motor and converter configs into a single drive system article for
    /// the given mounting; like the drive train path, an empty array makes First throw.
    /// </summary>
    private IUpdateableArticle[] BuildDriveSystemArticle(ICreateUpdateableArticleInput[] configInputBuilder, string deviceId, InverterMounting mounting)
    {
        var motorInput = configInputBuilder.Select(x => x.GetConfigInput(ConfigType.Motor)).First();
        var converterInput = configInputBuilder.Select(x => x.GetConfigInput(ConfigType.Converter)).First();

        IUpdateableArticle updatableDriveSystem = new UpdateableDriveSystemArticle(motorInput, converterInput, mounting, deviceId, Configurator);
        return new[] { updatableDriveSystem };
    }

    /// <summary>
    /// Performs no calculation itself; it only signals listeners that input is ready to be read
    /// through GetInputData.
    /// </summary>
    public void StartCalc()
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Afterwards GetInputData returns an empty list, since the motor path yields null and Create
    /// yields empty arrays.
    /// </summary>
    public void InvalidateArticleInput()
    {
        ConverterArticleInput = null;
        GearboxArticleInput = null;
        MotorArticleInput = null;
    }
}

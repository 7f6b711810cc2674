/*
 * Adapts one device in the project graph to the motor module interface. It keeps validation
 * results, pulse frequency data and UI expander state in session storage under per-device keys,
 * and stores article configurations and base type data on the device. It also maintains the double
 * motor module link between two devices. Reads come from the read-only device, the session storage
 * or the read-only converter persistence. Graph writes run inside a SizerCommand whose callback
 * gets an IGraph, takes a writer for the device, calls the helpers ending in "InTransaction" and
 * then dispatches graph change events. Most setters compare with what is already stored and return
 * early when nothing would change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.Common;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Persistence;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SerializationHelper;
using ISizerNameService = Desktop.Common.PlugIn.Types.ISizerNameService;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

/// <summary>
/// Each instance wraps exactly one device, and every storage key, article container and logical
/// connection it touches is scoped to that device through _readOnlyDevice or SizerMotorModule.
/// </summary>
public class MotorModule : IMotorModule
{
    /// <summary>
    /// The validation keys below are written as one group by SetValidationResult and read back as
    /// one group by GetValidationResult; changing one of these strings makes values stored under
    /// the old key unreadable.
    /// </summary>
    private const string PersistencyId_ValidationState = "ValidationState_MoMo";
    private const string PersistencyId_ValidationDimensioningState = "ValidationDimensioningState_MoMo";
    private const string PersistencyId_DeratingFactors = "DeratingFactors_MoMo";
    private const string PersistencyId_ActualPulseFrequency = "ActualPulseFrequency_MoMo";
    private const string PersistencyId_AvailablePulseFrequencies = "AvailablePulseFrequencies_MoMo";
    /// <summary>
    /// Holds the negation of the converter's "operating at 0 Hz" load check, so true means that
    /// check failed.
    /// </summary>
    private const string PersistencyId_OperatingAt0HzError = "OperatingAt0HzError";
    private const string PersistencyId_AdjustedRatedPower = "AdjustedRatedPower_MoMo";
    private const string PersistencyId_AdjustedMaxCurrent = "AdjustedMaxCurrent_MoMo";
    private const string PersistencyId_AdjustedMaxRegenerativeCurrent = "AdjustedMaxRegenerativeCurrent_MoMo";
    private const string PersistencyId_AdjustedRatedCurrent = "AdjustedRatedCurrent_MoMo";
    private const string PersistencyId_ContinuousCurrent = "ContinuousCurrent_MoMo";
    private const string PersistencyId_MinPulseFrequency = "MinPulseFrequency_MoMo";
    private const string PersistencyId_MaxPulseFrequency = "MaxPulseFrequency_MoMo";
    private const string PersistencyId_MotorReactorNecessityWarning = "MotorReactorNecessityWarning_MoMo";
    /// <summary>
    /// The three configuration engine keys are written or removed together, and GetValidationResult
    /// needs all three to rebuild a result.
    /// </summary>
    private const string PersistencyId_ConfigEngineState = "ConfigurationEngineStatus";
    private const string PersistencyId_ConfigEngineMessage = "ConfigurationEngineStatusMessage";
    private const string PersistencyId_ConfigEngineConsequences = "ConfigurationEngineConsequences";
    /// <summary>
    /// Stores one dictionary from expander key to expanded flag for the whole device, not one entry
    /// per expander.
    /// </summary>
    private const string PersistencyId_ConfignEexpandedState = "ConfigurationExpandedState";
    /// <summary>
    /// These three keys are written as device properties by SetBaseTypeInformationInTransaction,
    /// next to the copy kept in converter persistence.
    /// </summary>
    private const string PersistencyId_OrderNumberBaseType = "OrdNmb_Basetype";
    private const string PersistencyId_ProductFamilyBaseType = "ProdFam_Basetype";
    private const string PersistencyId_SeriesIdBaseType = "Series_Basetype";

    /// <summary>
    /// The device this module wraps; inside commands a writer is always obtained from it through
    /// the graph accessor.
    /// </summary>
    private readonly IReadOnlyDevice _readOnlyDevice;
    /// <summary>
    /// Only its SessionStorage is used, taken once in the constructor.
    /// </summary>
    private readonly IBackendServiceContainer _tstServices;
    private readonly IPersistentStorage _storage;
    private readonly IGraphChangeDispatcher _graphChangeDispatcher;
    private readonly ISizerNameService _nameService;
    private readonly ISizerLogger _logger;
    /// <summary>
    /// Wraps this device's DoubleMotorModuleConnection links; wherever a partner is needed, the
    /// target of the first connection is used as the partner device.
    /// </summary>
    private readonly LogicalConnectionWrapper _dmmConnections;
    /// <summary>
    /// Created once over the read-only persistence and returned as the same instance by both
    /// GetDefineSimpleLoadSettings overloads.
    /// </summary>
    private readonly ConverterSimpleLoadSettings _defineSimpleLoadSettings;
    /// <summary>
    /// Used only in SetSelectedBaseTypeAndOptions, and only when the article configuration changed.
    /// </summary>
    private readonly MotorModule24VAdapter _24VAdapter;
    public string Id { get; }

    public string Name => _readOnlyDevice.GetName();
    /// <summary>
    /// Derived from the device on every access, so it reflects the articles or properties stored at
    /// the time of the call.
    /// </summary>
    public MotorModuleType MotorModuleType => MotorModuleArticleHelper.GetMotorModuleType(_readOnlyDevice);

    public IConverterSimpleLoadSettings GetDefineSimpleLoadSettings()
    {
        return _defineSimpleLoadSettings;
    }

    /// <summary>
    /// Explicit interface implementation that returns the same object as the public overload, typed
    /// as the read-only settings interface.
    /// </summary>
    IReadOnlyConverterSimpleLoadSettings IReadOnlyConverter.GetDefineSimpleLoadSettings()
    {
        return GetDefineSimpleLoadSettings();
    }

    private ReadOnlyConverterPersistence ReadOnlyConverterPersistence { get; }

    /// <summary>
    /// Built from Id and passed as the key to every converter persistence call, both read-only and
    /// writable.
    /// </summary>
    private SizerMotorModule SizerMotorModule { get; }

    /// <summary>
    /// Only resolver and graphChangeDispatcher are checked explicitly; readOnlyDevice and
    /// serviceContainer are dereferenced directly while the fields are set.
    /// </summary>
    public MotorModule(IReadOnlyDevice readOnlyDevice, IBackendServiceContainer serviceContainer, IInstanceProvider resolver, IReadOnlyPropertyPersistence readOnlyPropertyPersistence, IGraphChangeDispatcher graphChangeDispatcher)
    {
        if (resolver == null) throw new ArgumentNullException(nameof(resolver));

        ArgumentNullException.ThrowIfNull(graphChangeDispatcher);

        _readOnlyDevice = readOnlyDevice;
        _tstServices = serviceContainer;
        _storage = _tstServices.SessionStorage;
        Id = readOnlyDevice.Id;

        _nameService = resolver.Resolve<ISizerNameService>();
        var logging = resolver.Resolve<ISizerLogging>();
        _logger = logging.GetLogger(nameof(MotorModule));

        _dmmConnections = new LogicalConnectionWrapper(_readOnlyDevice, LogicalConnectionGuids.DoubleMotorModuleConnection);
        _24VAdapter = new MotorModule24VAdapter(_readOnlyDevice);
        _graphChangeDispatcher = graphChangeDispatcher;

        // SizerMotorModule and ReadOnlyConverterPersistence must exist before the simple load
        // settings, which take both as constructor arguments.
        SizerMotorModule = new SizerMotorModule(Id);
        ReadOnlyConverterPersistence = new ReadOnlyConverterPersistence(readOnlyPropertyPersistence);
        _defineSimpleLoadSettings = new ConverterSimpleLoadSettings(ReadOnlyConverterPersistence, SizerMotorModule);
    }

    public bool IsMaster()
    {
        return MotorModuleArticleHelper.IsMaster(_readOnlyDevice);
    }

    public BaseProductDataId? GetSelectedBaseTypeDataId()
    {
        // Returns null in every case; callers get base type information through the order number,
        // product family and series id getters instead.
        return null;
    }

    public string? GetSelectedBaseTypeProductFamily()
    {
        // Reads the converter persistence copy written by SetBaseTypeInformationInTransaction, not
        // the device property written there as well.
        return ReadOnlyConverterPersistence.GetProductFamilyBasetype(SizerMotorModule);
    }

    public int? GetSelectedBaseTypeSeriesId()
    {
        return ReadOnlyConverterPersistence.GetSeriesIdBasetype(SizerMotorModule);
    }

    public IEnumerable<ArticleWithQuantity> GetArticles()
    {
        // Restores the "MotorModule" article configuration from the device and flattens it into
        // articles with quantities; the same restore pattern recurs throughout the class.
        var articlesStore = new ArticleConfig("MotorModule");
        articlesStore.Restore(_readOnlyDevice);
        return articlesStore.GetArticles();
    }

    public void SetValidationState(ValidationState validationState)
    {
        // Uninitialized is what GetValidationState reports when nothing is stored, so it cannot be
        // written; DeleteValidationState is the way back to that state.
        if (validationState == ValidationState.Uninitialized)
            throw new ArgumentException("Setting an uninitialized validation state is not allowed", nameof(validationState));

        // Skips the storage write when the value is unchanged.
        if (validationState == GetValidationState()) return;

        // Stored as the enum's integer value; GetValidationState casts it back without a range
        // check.
        _storage.SetValue(_readOnlyDevice, PersistencyId_ValidationState, (int)validationState);
    }

    public ValidationState GetValidationState()
    {
        if (_storage.TryGetValue(_readOnlyDevice, PersistencyId_ValidationState, out int storedValue))
        {
            var result = (ValidationState)storedValue;
            return result;
        }

        return ValidationState.Uninitialized;
    }

    public void SetValidationResult(IConverterValidationResult converterValidationResult)
    {
        // Any other result type, including null, clears the stored result instead of storing it.
        if (converterValidationResult is not ValidateMotorModuleResult validationResult)
        {
            DeleteValidationResult();
            return;
        }

        // GetValidationResult returns null when any required key is missing, so the first result
        // after a deletion never compares equal and is always written.
        if (converterValidationResult.Equals(GetValidationResult() as ValidateMotorModuleResult)) return;

        // Required entries. A null actual pulse frequency is stored as 0.0, so it reads back as
        // 0.0 and not null; the available frequencies are stored as one serialized string of the
        // list.
        var dataToBeStored = new List<PersistentStorageChange>
        {
            PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_ValidationDimensioningState, validationResult.DimensioningStatus),
            PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_DeratingFactors, validationResult.DeratingFactors),
            PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_ActualPulseFrequency, validationResult.PulseFrequencyData.ActualPulseFrequency ?? 0.0),
            PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_AvailablePulseFrequencies, validationResult.PulseFrequencyData.AvailablePulseFrequencies.ToList().SerializeData()),
            PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_OperatingAt0HzError, !validationResult.DimensioningStatus.Load.Ok_Converter_OperatingAt0Hz)
        };

        // Like the other optional values, a missing adjusted rated power is removed, so a value
        // from an earlier result is not read back with the new one.
        dataToBeStored.Add(validationResult.AdjustedRatedPower.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_AdjustedRatedPower, validationResult.AdjustedRatedPower.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_AdjustedRatedPower));
        
        // Each optional value is either set or explicitly removed in the same batch, so no stale
        // value from an earlier result survives.
        dataToBeStored.Add(validationResult.AdjustedMaxCurrent.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_AdjustedMaxCurrent, validationResult.AdjustedMaxCurrent.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_AdjustedMaxCurrent));

        dataToBeStored.Add(validationResult.AdjustedMaxRegenerativeCurrent.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_AdjustedMaxRegenerativeCurrent, validationResult.AdjustedMaxRegenerativeCurrent.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_AdjustedMaxRegenerativeCurrent));

        dataToBeStored.Add(validationResult.AdjustedRatedCurrent.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_AdjustedRatedCurrent, validationResult.AdjustedRatedCurrent.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_AdjustedRatedCurrent));

        dataToBeStored.Add(validationResult.ContinuousCurrent.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_ContinuousCurrent, validationResult.ContinuousCurrent.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ContinuousCurrent));

        dataToBeStored.Add(validationResult.MinPulseFrequency.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_MinPulseFrequency, validationResult.MinPulseFrequency.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_MinPulseFrequency));

        dataToBeStored.Add(validationResult.MaxPulseFrequency.HasValue
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_MaxPulseFrequency, validationResult.MaxPulseFrequency.Value)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_MaxPulseFrequency));

        // Only a true warning is stored; false is expressed by removing the key.
        dataToBeStored.Add(validationResult.MotorReactorNecessityWarning
            ? PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_MotorReactorNecessityWarning, true)
            : PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_MotorReactorNecessityWarning));


        // The engine result is stored only when it is present and not equal to
        // ConfigurationEngineServiceResult.Empty; otherwise its three keys are removed. Because
        // GetValidationResult requires those keys, a result that takes the removal branch reads
        // back as null.
        if (validationResult.ConfigurationEngineResult != null && !validationResult.ConfigurationEngineResult.Equals(ConfigurationEngineServiceResult.Empty))
        {
            dataToBeStored.Add(PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_ConfigEngineState, (int)validationResult.ConfigurationEngineResult.State));
            dataToBeStored.Add(PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_ConfigEngineMessage, validationResult.ConfigurationEngineResult.Message));
            dataToBeStored.Add(PersistentStorageChange.SetValue(_readOnlyDevice, PersistencyId_ConfigEngineConsequences, ConfigDataSerializationHelper.SerializeConfigEngineConsequences(validationResult.ConfigurationEngineResult.PrimaryConsequenceDictionary)));
        }
        else
        {
            dataToBeStored.Add(PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ConfigEngineState));
            dataToBeStored.Add(PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ConfigEngineMessage));
            dataToBeStored.Add(PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ConfigEngineConsequences));
        }

        // All set and remove entries go to storage in a single batch call, after the list is fully
        // built.
        _storage.MakeBatchChanges(dataToBeStored);
    }

    public IConverterValidationResult GetValidationResult()
    {
        // `&=` on bool does not short-circuit, so every TryGetValue call below runs and assigns
        // its out value even after an earlier one has failed.
        var validationParsingResult = true;

        validationParsingResult &= _storage.TryGetValue(_readOnlyDevice, PersistencyId_ValidationDimensioningState, out DimensioningStatus dimensioningStatus);
        validationParsingResult &= _storage.TryGetValue(_readOnlyDevice, PersistencyId_DeratingFactors, out DeratingFactors deratingFactors);
        validationParsingResult &= _storage.TryGetValue(_readOnlyDevice, PersistencyId_ActualPulseFrequency, out double? actualPulseFrequency);
        validationParsingResult &= _storage.TryGetValue(_readOnlyDevice, PersistencyId_AvailablePulseFrequencies, out string? availablePulseFrequenciesSerialized);

        // Optional values: their success flags are ignored, and a missing key leaves the nullable
        // value null.
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_AdjustedRatedPower, out double? adjustedRatedPower);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_AdjustedMaxCurrent, out double? adjustedMaxCurrent);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_AdjustedMaxRegenerativeCurrent, out double? adjustedMaxRegenerativeCurrent);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_AdjustedRatedCurrent, out double? adjustedRatedCurrent);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_ContinuousCurrent, out double? continuousCurrent);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_MinPulseFrequency, out double? minPulseFrequency);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_MaxPulseFrequency, out double? maxPulseFrequency);
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_MotorReactorNecessityWarning, out bool motorReactorNecessityWarning);
        // Stays empty when the serialized string is missing or empty, which avoids deserializing
        // nothing.
        IEnumerable<int?> availablePulseFrequencies = [];

        if (!string.IsNullOrEmpty(availablePulseFrequenciesSerialized))
            availablePulseFrequencies = availablePulseFrequenciesSerialized.DeserializeData<List<int?>>();

        // The configuration engine values count as required, like the dimensioning status and
        // pulse frequency data above.
        validationParsingResult &= TryGetConfigEngineResultMessage(out var configEngineMessage);
        validationParsingResult &= TryGetConfigEngineResultState(out var resultState);
        validationParsingResult &= TryGetConfigEngineConsequences(out var consequences);
        // The engine result is built even when parsing failed; it is simply not used in that case.
        var configurationEngineResult = new ConfigurationEngineServiceResult(configEngineMessage!, resultState, consequences!);

        // The result is null when any required key was missing, even though the declared return
        // type is not nullable.
        return validationParsingResult
            ? new ValidateMotorModuleResult(
                dimensioningStatus!,
                configurationEngineResult,
                deratingFactors!,
                new PulseFrequencyData(actualPulseFrequency!, availablePulseFrequencies),
                adjustedRatedPower,
                adjustedMaxCurrent,
                adjustedMaxRegenerativeCurrent,
                adjustedRatedCurrent,
                continuousCurrent,
                minPulseFrequency,
                maxPulseFrequency,
                motorReactorNecessityWarning)
            : null;
    }

    public void DeleteValidationState()
    {
        // Removes only the state key; the stored result is left alone and has its own delete
        // method.
        _storage.Remove(_readOnlyDevice, PersistencyId_ValidationState);
    }

    public void DeleteValidationResult()
    {
        // Removes the required validation keys, the engine keys and the reactor warning in one
        // batch.
        var deleteValidationChanges = new[]
        {
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ValidationDimensioningState),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_DeratingFactors),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ActualPulseFrequency),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_AvailablePulseFrequencies),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ConfigEngineState),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ConfigEngineMessage),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_ConfigEngineConsequences),
            PersistentStorageChange.Remove(_readOnlyDevice, PersistencyId_MotorReactorNecessityWarning)
        };

        _storage.MakeBatchChanges(deleteValidationChanges);
    }

    public Cyravex.Plugin.UI.EquipmentIdentifierInfo GetEquipmentIdentifierInfo()
    {
        return new Cyravex.Plugin.UI.EquipmentIdentifierInfo(_readOnlyDevice);
    }

    public string GetDeviceId()
    {
        return Id;
    }

    public void DeleteSelectedProductAndOptions()
    {
        // Runs in one command. Articles are first copied to the partner while this device's
        // primary article still exists, then the name and type of construction are reset, the base
        // type data and article config are deleted, the DMM links are dropped and the removal
        // event is dispatched.
        SizerCommand.CreateAndExecute("ID_RemoveMotorModuleSelection", graphAccessor =>
        {
            var device = graphAccessor.GetWriter(_readOnlyDevice);
            // Without a writer for the device the whole command does nothing, including the event.
            if (device is null) return;

            // Same construction as GetConverterPersistence, built inline here.
            var propertyPersistence = new TstPropertyPersistence(graphAccessor);
            var accessor = new PersistenceAccessor();
            accessor.Set(propertyPersistence);
            var converterPersistence = new ConverterPersistence(accessor);

            CopyArticlesInTransaction(graphAccessor);
            // All nulls make UpdateDeviceNameInTransaction fall back to the name service's
            // generated default name.
            UpdateDeviceNameInTransaction(device, null, null, null, null);
            UpdateTypeOfConstructionInTransaction(graphAccessor, device, default);
            converterPersistence.DeleteOrderNumberBasetype(SizerMotorModule);
            converterPersistence.DeleteProductFamilyBasetype(SizerMotorModule);
            converterPersistence.DeleteSeriesIdBasetype(SizerMotorModule);
            new ArticleConfig("MotorModule").Delete(device);

            RemoveDMMLogicalConnectionsInTransaction(graphAccessor);

            // The group id may be null when the device has no group; it is passed to the event as
            // is.
            var groupId = _readOnlyDevice.GetGroup()?.Id;
            _graphChangeDispatcher.Dispatch(new MotorModuleBaseTypeRemoved(graphAccessor, groupId));
        });
    }

    public string? GetSelectedBaseTypeOrderNumber()
    {
        return ReadOnlyConverterPersistence.GetOrderNumberBasetype(SizerMotorModule);
    }

    /// <summary>
    /// A double module gets a separated configuration that includes the primary article, and a
    /// single module gets the helper's standard configuration. The change set against the stored
    /// configuration decides whether the command runs at all; isReassigned forces it to run even
    /// without article changes.
    /// </summary>
    public void SetSelectedBaseTypeAndOptions(MotorModuleBaseTypeData baseTypeData, IConfiguration configuration, bool isReassigned)
    {
        var isDoubleMotorModule = baseTypeData.IsDoubleMotorModule;
        var motorModuleType = isDoubleMotorModule ? MotorModuleType.Double : MotorModuleType.Single;
        IList<ArticleStore> articleStore;
        if (isDoubleMotorModule)
        {
            articleStore = CreateSeparatedArticleConfig(configuration, true, motorModuleType);
        }
        else
        {
            articleStore = ArticleSerializationHelper.CreateArticleConfig(configuration, "MotorModule",
                motorModuleType);
        }

        var articlesStore = new ArticleConfig("MotorModule");
        articlesStore.Restore(_readOnlyDevice);

        articlesStore.CreateChanges(articleStore);

        if (!articlesStore.HasChanges && !isReassigned) return;

        var command = new SizerCommand("ID_SetMotorModuleSelectionAndOptions", SetSelectedBaseTypeAndOptions);
        command.Execute();

        // Local callback run by the command; it uses articlesStore with the change set already
        // computed outside the command.
        void SetSelectedBaseTypeAndOptions(IGraph graphAccessor)
        {
            var device = graphAccessor.GetWriter(_readOnlyDevice);
            if (device is null) return;

            // Read before the update below so that the changed event carries the previous type of
            // construction; a missing value becomes the enum default.
            var currentTypeOfConstruction = GetTypeOfConstruction() ?? default;
            var newTypeOfConstruction = baseTypeData.TypeOfConstruction ?? default;

            // RatedCurrent and MaxCurrent must have values here; `!.Value` on a null nullable
            // throws InvalidOperationException inside the command.
            UpdateDeviceNameInTransaction(device, baseTypeData.IsDoubleMotorModule, baseTypeData.SeriesNameShort,
                baseTypeData.RatedCurrent!.Value, baseTypeData.MaxCurrent!.Value);
            UpdateTypeOfConstructionInTransaction(graphAccessor, device, newTypeOfConstruction);
            // Copies this device's primary article to a connected partner before the base type and
            // articles are overwritten.
            CopyArticlesInTransaction(graphAccessor);
            SetBaseTypeInformationInTransaction(device, baseTypeData.OrderNumber, baseTypeData.Series, baseTypeData.SeriesId, graphAccessor);
            // Article storage and the 24V port update happen only when the configuration actually
            // changed, not on a pure reassignment.
            if (articlesStore.HasChanges)
            {
                UpdateArticlesInTransaction(articlesStore, device);
                _24VAdapter.Set24VPortsInTransaction(graphAccessor, baseTypeData?.TypeOfConstruction ?? default);
            }
            var parentType = string.Empty;
            // When the group's parent is a load distribution group, the id is taken one level
            // higher, so the events always carry the id of the group above that one.
            if (_readOnlyDevice.GetGroup()?.GetParent()?.IsLoadDistributionGroup() == true)
            {
                parentType = _readOnlyDevice.GetGroup()?.GetParent()?.GetParent()?.Id;
            }
            else
            {
                parentType = _readOnlyDevice.GetGroup()?.GetParent()?.Id;
            }

            // The base type event is dispatched before the DC link event, and both before the DMM
            // links are removed.
            _graphChangeDispatcher.Dispatch(new MotorModuleBaseTypeChanged(graphAccessor, baseTypeData, currentTypeOfConstruction, parentType));

            _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graphAccessor, parentType)
            {
                AddedConverters = [_readOnlyDevice.Id]
            });

            // Any existing DMM pairing is always dropped after a base type is set through this
            // method.
            RemoveDMMLogicalConnectionsInTransaction(graphAccessor);
        }
    }

    /// <summary>
    /// Stores the new type of construction on the first DC link axis connection of the device's
    /// group. When the set of supported line module constructions across all axes changes as a
    /// result, the line module's product series filter is cleared. Nothing happens when the device
    /// has no group or the group has no such connection.
    /// </summary>
    public void UpdateTypeOfConstructionInTransaction(IGraph graph, IDevice writableDevice, TypeOfConstruction typeOfConstruction)
    {
        var group = writableDevice.GetGroup();
        if (group is null) return;

        var dcLinkWrapper = new LogicalConnectionWrapper(group, LogicalConnectionGuids.DcLinkAxisConnection);
        var connections = dcLinkWrapper.GetConnections();
        if (!connections.Any()) return;


        // The source of the first connection is taken as the DC link group.
        var dcLinkGroup = graph.GetExtensibleGroup(connections.First().Source.Id);
        // Snapshot taken before the store below, so it can be compared with the value afterwards.
        var assignedConstructions = ConstructionHelper.GetSupportedLineModuleConstructions(GetAssignedAxesConstructions(dcLinkGroup));

        connections.First().StoreEnum("DCLinkTypeOfConstruction", typeOfConstruction);
        _graphChangeDispatcher.Dispatch(new DcLinkTypeOfConstructionChanged(graph, dcLinkGroup, typeOfConstruction));

        var newAssignedConstructions = ConstructionHelper.GetSupportedLineModuleConstructions(GetAssignedAxesConstructions(dcLinkGroup));
        // The first device in the DC link group is treated as the line module; an empty id makes
        // the filter clearing a no-op.
        var lineModuleId = dcLinkGroup.GetDevices().FirstOrDefault()?.Id ?? string.Empty;
        // Example: if the axes held two constructions and this axis switches to a third, the
        // supported sets usually differ and the filter is cleared; storing the same value leaves
        // both sets equal.
        if (!assignedConstructions.SequenceEqual(newAssignedConstructions))
        {
            ClearLineModuleProductSeriesFilters_InTransaction(graph, lineModuleId);
        }
    }

    /// <summary>
    /// A connection without a stored value counts as the enum default.
    /// </summary>
    private static IReadOnlyList<TypeOfConstruction> GetAssignedAxesConstructions(IReadOnlyLogicalConnectable dcLink)
    {
        return dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
            .Select(x => x.RestoreEnum<TypeOfConstruction>("DCLinkTypeOfConstruction") ?? default).ToList();
    }

    private static void ClearLineModuleProductSeriesFilters_InTransaction(IGraph graph, string lineModuleId)
    {
        // A blank id or an id not found in the graph leaves every filter unchanged.
        if (string.IsNullOrWhiteSpace(lineModuleId))
            return;

        var device = graph.GetDevice(lineModuleId);
        if (device != null) 
            FilterSerializationHelper.ClearProductSeriesFilter(graph.GetWriter(device));
    }

    private TypeOfConstruction? GetTypeOfConstruction()
    {
        var parentGroup = _readOnlyDevice.GetGroup();
        var dcLinkWrapper = new LogicalConnectionWrapper(parentGroup, LogicalConnectionGuids.DcLinkAxisConnection);
        // Returns null when the DC link wrapper has no connection for the group's id; otherwise
        // returns the value stored on that connection.
        return dcLinkWrapper.IsExists(parentGroup.Id) ? 
            dcLinkWrapper.ReadFromTarget(parentGroup.Id, connection => connection.RestoreEnum<TypeOfConstruction>("DCLinkTypeOfConstruction")) : null;
    }


    /// <summary>
    /// Sets up the side of a double module that carries no primary article, and optionally pairs it
    /// with another device. The command runs when the article configuration changed or when the
    /// data marks the module as assigned to a double motor module; isReassigned only controls the
    /// article copy.
    /// </summary>
    public void SetSelectedBaseTypeAndOptionsWithoutPrimaryArticle(MotorModuleBaseTypeData baseTypeData, IConfiguration configuration, bool isReassigned)
    {
        IList<ArticleStore> articleStore = CreateSeparatedArticleConfig(configuration, false, MotorModuleType.Double);

        var articlesStore = new ArticleConfig("MotorModule");
        articlesStore.Restore(_readOnlyDevice);

        articlesStore.CreateChanges(articleStore);

        var reassignMasterDmmChanges = articlesStore.HasChanges;
        if (!reassignMasterDmmChanges && baseTypeData.IsAssignedDoubleMotorModule)
        {
            reassignMasterDmmChanges = true;
        }

        if (!reassignMasterDmmChanges) return;

        var command = new SizerCommand("ID_SetMotorModuleSelectionAndOptions", SetSelectedBaseTypeAndOptions);
        command.Execute();

        void SetSelectedBaseTypeAndOptions(IGraph graphAccessor)
        {
            var device = graphAccessor.GetWriter(_readOnlyDevice);
            if (device is null) return;

            // Copies articles to the current partner only on reassignment, before the links are
            // replaced below.
            if (isReassigned)
            {
                CopyArticlesInTransaction(graphAccessor);
            }

            var newTypeOfConstruction = baseTypeData.TypeOfConstruction ?? default;
            UpdateDeviceNameInTransaction(device, baseTypeData.IsDoubleMotorModule, baseTypeData.SeriesNameShort,
                baseTypeData.RatedCurrent!.Value, baseTypeData.MaxCurrent!.Value);
            UpdateTypeOfConstructionInTransaction(graphAccessor, device, newTypeOfConstruction);
            SetBaseTypeInformationInTransaction(device, baseTypeData.OrderNumber, baseTypeData.Series, baseTypeData.SeriesId, graphAccessor);

            if (articlesStore.HasChanges)
            {
                UpdateArticlesInTransaction(articlesStore, device);
            }

            // Pairing: existing DMM links are removed first, then this device connects to the
            // assigned device and the assigned device soft-connects back. The event carries the
            // new partner id.
            if (baseTypeData != null && !string.IsNullOrEmpty(baseTypeData.AssignedDeviceId))
            {
                RemoveDMMLogicalConnectionsInTransaction(graphAccessor);
                _dmmConnections.Connect(graphAccessor, baseTypeData.AssignedDeviceId);

                ((ILogicalConnectable)graphAccessor.GetDevice(baseTypeData.AssignedDeviceId)!).LogicalConnectTo(
                    _readOnlyDevice,
                    LogicalConnectionGuids.DoubleMotorModuleConnection,
                    ConnectionType.SoftConnect);
                
                _graphChangeDispatcher.Dispatch(new DmmConnectionCreatedOrRemoved(graphAccessor, _readOnlyDevice,
                    baseTypeData.AssignedDeviceId));
            }
        }
    }

    /// <summary>
    /// Builds a "MotorModule" store tagged with the module type, plus an "AdditionalConfiguration"
    /// store when secondary order numbers exist, even if that list is empty. The primary article is
    /// added only when savePrimary is true and order numbers exist. Each secondary number is
    /// repeated once per unit: a quantity of 3 yields three articles, and 0 yields none.
    /// </summary>
    private IList<ArticleStore> CreateSeparatedArticleConfig(IConfiguration config, bool savePrimary, MotorModuleType motorModuleType)
    {
        var articleStoreList = new List<ArticleStore>();

        var articleStore = new ArticleStore("MotorModule");
        articleStore.Properties.SubType = new SerializableEnumBase(motorModuleType);

        if (savePrimary && config?.OrderNumbers is not null)
        {
            articleStore.Articles.Add(new ArticleWithProperties(config.OrderNumbers.PrimaryOrderNumber,
                ArticleType.PrimaryProduct));
        }

        articleStoreList.Add(articleStore);

        if (config?.OrderNumbers?.SecondaryOrderNumbers is not null)
        {
            var articleStoreAdditional = new ArticleStore("AdditionalConfiguration");
            foreach (var additionalOrderNumber in config.OrderNumbers.SecondaryOrderNumbers)
            {
                for (var i = 0; i < additionalOrderNumber.Quantity; i++)
                {
                    var additionalArticle = new ArticleWithProperties(additionalOrderNumber.OrderNumber,
                        ArticleType.AdditionalProduct);
                    additionalArticle.Properties.Manufacturer = additionalOrderNumber.Manufacturer;
                    articleStoreAdditional.Articles.Add(additionalArticle);
                }
            }

            articleStoreList.Add(articleStoreAdditional);
        }

        return articleStoreList;
    }

    public void CopyArticlesInTransaction(IGraph graph)
    {
        var containers = _readOnlyDevice.GetContainers();
        // First throws InvalidOperationException when the device has no "MotorModule" container.
        var container = containers.First(x => x.ContainerType == "MotorModule");

        // A device with any articles in its motor module container counts as the master here; a
        // device without articles, or a null graph, copies nothing.
        var isMasterDevice = container.GetArticles().Any();
        if (!isMasterDevice || graph is null)
            return;


        // The partner is the target of the first DMM connection; without a partner in the graph
        // nothing is copied.
        var connectedToDeviceId = _dmmConnections.GetConnections()?.FirstOrDefault()?.Target?.Id;
        var connectedToDevice = connectedToDeviceId != null ? (IDevice?)graph.GetDevice(connectedToDeviceId) : null;
        if (connectedToDevice is null) return;

        var articleConfigCurrentDevice = new ArticleConfig("MotorModule");
        articleConfigCurrentDevice.Restore(_readOnlyDevice);

        // Reads this device's current primary order number, which is why callers run this before
        // replacing or deleting their own articles.
        var itemCurrentDevice = articleConfigCurrentDevice.GetArticles().FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct);
        var orderNumberCurrentDevice = itemCurrentDevice!.OrderNumber;

        var mmTargetArticleConfigCurrentDevice = new ArticleConfig("MotorModule");
        mmTargetArticleConfigCurrentDevice.Restore(connectedToDevice);
        var mmToCopyCurrentDevice = mmTargetArticleConfigCurrentDevice.Config
            .FirstOrDefault(s => s.ContainerType == "AdditionalConfiguration");

        // The partner's own "MotorModule" store supplies its module type; without that store
        // nothing is written.
        var mmArticlesSourceArticleConfigCurrentDevice = mmTargetArticleConfigCurrentDevice.Config
            .FirstOrDefault(s => s.ContainerType == "MotorModule");

        if (mmArticlesSourceArticleConfigCurrentDevice == null) return;

        var motorModuleType = mmArticlesSourceArticleConfigCurrentDevice.Properties.SubType.As<MotorModuleType>()!.Value;
        // Rebuilds the partner's configuration from this device's primary order number, the
        // partner's module type and the partner's existing additional configuration, then stores
        // only the resulting changes.
        var updatedArticleCurrentDevice = MotorModuleArticleHelper.CreateSeparatedArticleConfig(orderNumberCurrentDevice, motorModuleType, mmToCopyCurrentDevice);

        mmTargetArticleConfigCurrentDevice.CreateChanges(updatedArticleCurrentDevice);
        mmTargetArticleConfigCurrentDevice.StoreChanges(connectedToDevice);
    }
    
    /// <summary>
    /// The partner's first DMM logical connection is disconnected before this side's links are dropped.
    /// This assumes that connection is the DMM link back to this device.
    /// </summary>
    private void RemoveDMMLogicalConnectionsInTransaction(IGraph graphAccessor)
    {
        if (_dmmConnections.HasConnections())
        {
            var target = _dmmConnections.GetConnections().FirstOrDefault().Target.Id;
            ((IReadOnlyDevice)graphAccessor.GetDevice(target)!)
                .GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection).FirstOrDefault()?.Disconnect();
            _dmmConnections.DisconnectAll();

            // A null partner id in the event marks the pairing as removed.
            _graphChangeDispatcher.Dispatch(new DmmConnectionCreatedOrRemoved(graphAccessor, _readOnlyDevice, null));
        }
    }

    /// <summary>
    /// Keeps the device's current role: a single module gets the standard configuration, a double
    /// module with a primary article keeps it, and one without stays without. The command runs only
    /// when the stored configuration differs.
    /// </summary>
    public void SaveConfiguration(IConfiguration configuration)
    {
        IList<ArticleStore> articleStore;
        if (MotorModuleType == MotorModuleType.Single)
        {
            articleStore = ArticleSerializationHelper.CreateArticleConfig(configuration, "MotorModule",
                MotorModuleType);
        }
        else if (IsPrimaryArticleExists())
        {
            articleStore = CreateSeparatedArticleConfig(configuration, true, MotorModuleType);
        }
        else
        {
            articleStore = CreateSeparatedArticleConfig(configuration, false, MotorModuleType);
        }

        var articlesStore = new ArticleConfig("MotorModule");
        articlesStore.Restore(_readOnlyDevice);

        articlesStore.CreateChanges(articleStore);
        if (articlesStore.HasChanges)
        {
            var command = new SizerCommand("ID_SetMotorModuleSelectionAndOptions", SaveConfiguration);
            command.Execute();
        }

        void SaveConfiguration(IGraph graphAccessor)
        {
            var device = graphAccessor.GetWriter(_readOnlyDevice);
            if (device is not null)
            {
                UpdateArticlesInTransaction(articlesStore, device);
            }
        }
    }

    public IOrderNumbers? GetOrderNumbersForConfiguration()
    {
        var articlesStore = new ArticleConfig("MotorModule");
        articlesStore.Restore(_readOnlyDevice);

        // Returns null when there are no stores, or when only "MotorModule" stores exist and the
        // first has no articles; `&&` binds tighter than `||` here.
        if (!articlesStore.Config.Any() || articlesStore.Config.All(x => x.ContainerType == "MotorModule") && !articlesStore.Config.FirstOrDefault()!.Articles.Any())
            return null;

        List<IOrderNumberWithQuantity>? additionalOrderNumbers = [];
        string? primaryOrderNumber = null;

        // Only the last primary article found is kept; additional articles keep their quantities
        // and carry no manufacturer data.
        foreach (var articleWithQuantity in articlesStore.GetArticles())
        {
            if (articleWithQuantity.Type == ArticleType.PrimaryProduct)
                primaryOrderNumber = articleWithQuantity.OrderNumber;
            else if (articleWithQuantity.Type == ArticleType.AdditionalProduct)
                additionalOrderNumbers.Add(new OrderNumberWithQuantity(null, null, articleWithQuantity.OrderNumber, articleWithQuantity.Quantity));
        }

        var baseTypeOrderNumber = GetSelectedBaseTypeOrderNumber();

        // A device without its own primary article, such as the secondary side of a double module,
        // takes the first article of its DMM partner instead.
        if (string.IsNullOrEmpty(primaryOrderNumber))
            primaryOrderNumber = GetConnectedDMMOrderNumber();

        return new OrderNumbers(primaryOrderNumber, additionalOrderNumbers, baseTypeOrderNumber);
    }

    private bool TryGetConfigEngineResultState(out ResultState state)
    {
        return _storage.TryGetValue(_readOnlyDevice, PersistencyId_ConfigEngineState, out state);
    }

    private bool TryGetConfigEngineResultMessage(out string? message)
    {
        return _storage.TryGetValue(_readOnlyDevice, PersistencyId_ConfigEngineMessage, out message);
    }

    private bool TryGetConfigEngineConsequences(out Dictionary<string, object>? configConsequences)
    {
        // Starts as an empty dictionary, so a missing key yields an empty dictionary rather than
        // null.
        configConsequences = [];
        
        if (!_storage.TryGetValue(_readOnlyDevice, PersistencyId_ConfigEngineConsequences, out string? consequencesSerialized)) return false;

        configConsequences = (Dictionary<string, object>)ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(consequencesSerialized);
        return true;
    }

    private bool IsPrimaryArticleExists()
    {
        var articleConfig = new ArticleConfig("MotorModule");
        articleConfig.Restore(_readOnlyDevice);

        return articleConfig.GetArticles().Any(x => x.Type == ArticleType.PrimaryProduct);
    }

    private string? GetConnectedDMMOrderNumber()
    {
        if (_dmmConnections.HasConnections())
        {
            // Follows the first DMM connection to the partner's "MotorModule" container and its
            // first article; most steps are null-conditional, so missing links give null.
            return (_dmmConnections.GetConnections().FirstOrDefault()?.Target as IReadOnlyDevice)?.GetContainers()
                ?.FirstOrDefault(x => x.ContainerType == "MotorModule")?.GetArticles()?.FirstOrDefault()
                .ConstructOneArticle()?.OrderNumber;
        }

        return null;
    }

    public string GetConnectedDmmDeviceId()
    {
        // An empty string, not null, means the device has no DMM partner.
        if (!_dmmConnections.HasConnections())
            return string.Empty;

        return _dmmConnections.GetConnections().First().Target.Id;
    }

    private void UpdateArticlesInTransaction(ArticleConfig articleConfig, IDevice device)
    {
        articleConfig.StoreChanges(device);
    }

    /// <summary>
    /// Only the entry whose DeviceId matches this device is applied. If none matches, nothing is
    /// changed.
    /// </summary>
    public void SetUpdatedArticles(IEnumerable<UpdatedDeviceArticles>? updatedArticles)
    {
        var command = new SizerCommand("Sizer_ID_Command_RepairConfiguration", graphAccessor =>
        {
            // Matching happens inside the command callback, so the command is executed even when
            // no entry matches.
            var deviceArticles = updatedArticles?.FirstOrDefault(x => x.DeviceId == Id);
            if (deviceArticles != null)
            {
                SetUpdatedArticlesInTransaction(deviceArticles, graphAccessor);
            }
        });

        command.Execute();
    }

    private void SetUpdatedArticlesInTransaction(UpdatedDeviceArticles updatedDeviceArticles, IGraph graphAccessor)
    {
        var writableDevice = graphAccessor.GetWriter(_readOnlyDevice);
        if (writableDevice is null) return;

        // The role is read before DeleteArticles below, so it comes from the device state before
        // the deletion.
        var isMaster = IsMaster();

        ArticleSerializationHelper.DeleteArticles(writableDevice);

        // A single module or master stores every merged group of order numbers; otherwise only the
        // new secondary order numbers are stored.
        if (MotorModuleType == MotorModuleType.Single || isMaster)
        {
            updatedDeviceArticles.MergedNewOrderNumbers.ForEach(article =>
            {
                var articles = article.Value.Select(x => new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity, x.ManufacturerName));
                StoreUpdatedArticlesInTransaction(writableDevice, articles);
            });
        }
        else
        {
            StoreUpdatedArticlesInTransaction(writableDevice, updatedDeviceArticles.NewSecondaryOrderNumber);
        }
    }

    private void StoreUpdatedArticlesInTransaction(IDevice writableDevice, IEnumerable<ArticleWithQuantity> articles)
    {
        // Writes a group only when the helper reports that it differs from what the read-only
        // device holds.
        if (ArticleSerializationHelper.CheckIfUpdateNeeded4Articles(_readOnlyDevice, articles))
            ArticleSerializationHelper.StoreArticlesInArticleContainer(writableDevice, "MotorModule", articles);
    }

    public void UpdateDeviceNameInTransaction(IDevice device, bool? isDoubleMotorModule, string? seriesNameShort, double? ratedCurrent, double? maxCurrent)
    {
        if (device is null) return;

        // If any of the four values is null, the name service creates a default name for the
        // device's group; otherwise the name is built from the product data.
        var newName = isDoubleMotorModule is null || seriesNameShort is null || ratedCurrent is null || maxCurrent is null
            ? _nameService.CreateName(device.GetGroup(), "ID_MotorModule")
            : DetermineDeviceName(isDoubleMotorModule.Value, seriesNameShort, ratedCurrent.Value, maxCurrent.Value);

        device.SetName(newName);
    }

    /// <summary>
    /// Example: true, "XY", 9.5 and 18 give "XY 2x9.5/2x18 A"; a single module gives "XY 9.5/18 A".
    /// The "0.##" format drops trailing zeros and rounds to two decimals, so 3.456 becomes 3.46.
    /// </summary>
    private static string DetermineDeviceName(bool isDoubleMotorModule, string productFamilyShortDescription, double ratedCurrent, double maxCurrent)
    {
        var motorModulePrefix = isDoubleMotorModule ? "2x" : string.Empty;
        var ratedMaxCurrent = $"{motorModulePrefix}{ratedCurrent:0.##}/{motorModulePrefix}{maxCurrent:0.##} A";
        var name = productFamilyShortDescription + " " + ratedMaxCurrent;
        return name;
    }

    /// <summary>
    /// The base type is written twice: as device properties under the three base type keys and into
    /// converter persistence, where the getters of this class read it.
    /// </summary>
    public void SetBaseTypeInformationInTransaction(IDevice device, string orderNumber, string series, int seriesId, IGraph graph)
    {
        device.StoreString(PersistencyId_OrderNumberBaseType, orderNumber);
        device.StoreString(PersistencyId_ProductFamilyBaseType, series);
        device.StoreInt(PersistencyId_SeriesIdBaseType, seriesId);

        var converterPersistence = GetConverterPersistence(graph);
        converterPersistence.SetOrderNumberBasetype(SizerMotorModule, orderNumber);
        converterPersistence.SetProductFamilyBasetype(SizerMotorModule, series);
        converterPersistence.SetSeriesIdBasetype(SizerMotorModule, seriesId);
    }

    public void SetRequiredPulseFrequency(int? pulseFrequency)
    {
        // Compares with the persisted required frequency, so an equal value, or null when none is
        // stored, runs no command.
        var current = GetSelectedPulseFrequency();
        if (current != pulseFrequency)
        {
            var command = new SizerCommand("ID_Command_SetRequiredPulseFrequency", graphAccessor =>
            {
                var device = graphAccessor.GetWriter(_readOnlyDevice);

                var converterPersistence = GetConverterPersistence(graphAccessor);
                // Null deletes the required frequency instead of storing a value.
                if (pulseFrequency is not null)
                {
                    converterPersistence.SetRequiredPulseFrequency(SizerMotorModule, pulseFrequency.Value);
                }
                else
                {
                    converterPersistence.DeleteRequiredPulseFrequency(SizerMotorModule);
                }
            });

            command.Execute();
        }
    }

    public double? GetActualPulseFrequency()
    {
        // A result stored with a null actual frequency reads back as 0.0; null means no result is
        // stored.
        return _storage.TryGetValue(_readOnlyDevice, PersistencyId_ActualPulseFrequency, out double? actualPulseFrequency) ? actualPulseFrequency : null;
    }

    public int? GetSelectedPulseFrequency()
    {
        return ReadOnlyConverterPersistence.GetRequiredPulseFrequency(SizerMotorModule);
    }

    public ValidationResult? GetPulseFrequencyValidationResult()
    {
        // Uses only the applicability check of the pulse frequency part of the stored dimensioning
        // status.
        return _storage.TryGetValue(_readOnlyDevice, PersistencyId_ValidationDimensioningState, out DimensioningStatus dimensioningStatus)
            ? dimensioningStatus.PulseFrequency.Ok_Applicability
            : null;
    }

    public double? GetMinPulseFrequency()
    {
        // The success flag is ignored; a missing value comes back as null.
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_MinPulseFrequency, out double? minPulseFrequency);
        return minPulseFrequency;
    }

    public double? GetMaxPulseFrequency()
    {
        _storage.TryGetValue(_readOnlyDevice, PersistencyId_MaxPulseFrequency, out double? maxPulseFrequency);
        return maxPulseFrequency;
    }

    public IEnumerable<int?> GetAvailablePulseFrequencies()
    {
        // Returns an empty sequence when nothing is stored.
        return _storage.TryGetValue(_readOnlyDevice, PersistencyId_AvailablePulseFrequencies, out string availablePulseFrequenciesSerialized) 
            ? availablePulseFrequenciesSerialized.DeserializeData<List<int?>>() 
            : [];
    }

    /// <summary>
    /// Read-modify-write of the whole dictionary: a new key is added, an existing key is
    /// overwritten, and the full dictionary is stored again.
    /// </summary>
    public void StoreExpanderState(string key, bool state)
    {
        if (!_storage.TryGetValue(_readOnlyDevice, PersistencyId_ConfignEexpandedState, out Dictionary<string,bool>? storedValue))
            storedValue = [];

        if (!storedValue.TryAdd(key, state)) 
            storedValue[key] = state;

        _storage.SetValue(_readOnlyDevice, PersistencyId_ConfignEexpandedState, storedValue);
    }

    public bool GetExpanderState(string key)
    {
        // Unknown keys and a missing dictionary both read as collapsed.
        if (_storage.TryGetValue(_readOnlyDevice, PersistencyId_ConfignEexpandedState, out Dictionary<string,bool>? storedValue) && storedValue!.TryGetValue(key, out bool state))
            return state;

        return false;
    }
    public void SetProductFilterSettings(List<SelectionFilterCriteria> selectionFilterCriterias, List<RangeFilterCriteria> rangeFilterCriterias)
    {
        // The third filter list is always empty, both in the change check and when storing.
        if (FilterSerializationHelper.IsUpdateNeeded4ProductFilterSettings(_readOnlyDevice, selectionFilterCriterias, rangeFilterCriterias, []))
        {
            var command = new SizerCommand("ID_ChangedProductFilter", StoreProductFilterSetting);
            command.Execute();

            void StoreProductFilterSetting(IGraph graphAccessor)
            {
                var device = graphAccessor.GetWriter(_readOnlyDevice);
                if (device != null) FilterSerializationHelper.StoreFilters(device, selectionFilterCriterias, rangeFilterCriterias, []);
            }
        }
    }

    public void SetDimensioningSpecifications(ConverterDimSpecs converterDimensioningSpecifications)
    {
        if (converterDimensioningSpecifications is null) return;
        // Null is ignored, and a value equal to the current specifications runs no command.
        if (converterDimensioningSpecifications.Equals(GetDimensioningSpecifications())) return;

        var command = new SizerCommand("Sizer_ID_Command_SetConverterDimSpecs", StoreConverterDimensioningSpecifications);
        command.Execute();

        void StoreConverterDimensioningSpecifications(IGraph graphAccessor)
        {
            var device = graphAccessor.GetWriter(_readOnlyDevice);
            var converterPersistence = GetConverterPersistence(graphAccessor);
            if (device is null) return;
            converterPersistence.SetDimensioningSpecifications(SizerMotorModule, converterDimensioningSpecifications.ToPersisted());
        }
    }

    public ProductFilterSettings GetProductFilterSettings()
    {
        return FilterSerializationHelper.RestoreFilters(_readOnlyDevice);
    }

    public ConverterDimSpecs GetDimensioningSpecifications()
    {
        return ReadOnlyConverterPersistence.GetDimensioningSpecifications(SizerMotorModule).ToDomain();
    }

    public bool GetIsLowVoltageSupplySystem()
    {
        // Always true for this module.
        return true;
    }

    public bool IsCustomBrakingResistorSelected()
    {
        // A missing custom braking resistor flag counts as false.
        return ReadOnlyConverterPersistence.GetBrakingResistorCustomSolution(SizerMotorModule) ?? false;
    }

    public Dictionary<string, object>? GetConfigurationConsequences()
    {
        // Yields an empty dictionary when no consequences are stored.
        TryGetConfigEngineConsequences(out var consequences);
        return consequences;
    }

    public void SetMigratedMotorModuleProduct(string? migratedFullBaseType, string? migratedFullArticle, MotorModuleProductData? successorBaseTypeData,
        IReadOnlyList<UpdatedDeviceArticles>? updatedArticles)
    {
        // Both migrated strings are required; successorBaseTypeData must carry general and
        // electrical data with both currents, since it is dereferenced unchecked inside the
        // command.
        if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle)) return;

        var command = new SizerCommand("Sizer_ID_MigrateMotorModuleProduct", graphAccessor =>
        {
            var device = graphAccessor.GetWriter(_readOnlyDevice);
            SetMigratedMotorModuleProductInTransaction(device!, migratedFullBaseType, migratedFullArticle, successorBaseTypeData!, updatedArticles, graphAccessor);
        });

        command.Execute();
    }

    private void SetMigratedMotorModuleProductInTransaction(IDevice writableDevice, string? migratedFullBaseType, string? migratedFullArticle, MotorModuleProductData successorBaseTypeData,
        IReadOnlyList<UpdatedDeviceArticles>? updatedArticles, IGraph graph)
    {
        // A missing writer surfaces here as ArgumentNullException, thrown inside the command.
        ArgumentNullException.ThrowIfNull(writableDevice, nameof(writableDevice));

        if (string.IsNullOrEmpty(migratedFullBaseType) || string.IsNullOrEmpty(migratedFullArticle)) return;

        // The base type order number is replaced by the migrated one with short options; product
        // family and series id are left as they are.
        var migratedOrderNumber = new OrderNumberOperations(migratedFullBaseType);

        var updatedArticle = MigrateMotorModuleArticles(migratedFullArticle, updatedArticles).ToList();
        var deviceName = DetermineDeviceName(successorBaseTypeData.GeneralData.IsDoubleMotorModule, successorBaseTypeData.GeneralData.SeriesNameShort,
            successorBaseTypeData.ElectricalData.RatedCurrent!.Value, successorBaseTypeData.ElectricalData.MaxCurrent!.Value);

        writableDevice.SetName(deviceName);
        
        var converterPersistence = GetConverterPersistence(graph);
        converterPersistence.SetOrderNumberBasetype(SizerMotorModule, migratedOrderNumber.GetOrderNumberWithShortOptionsAsString());
        UpdateArticlesInTransaction(writableDevice, "MotorModule", updatedArticle);
    }

    /// <summary>
    /// The device's "MotorModule" container may be null when it does not exist; it is passed on to
    /// the helper as is.
    /// </summary>
    private IEnumerable<ArticleWithQuantity> MigrateMotorModuleArticles(string? migratedFullArticle, IReadOnlyList<UpdatedDeviceArticles>? updatedArticles)
    {
        return ConverterArticleHelper.MigrateArticlesInContainer(_readOnlyDevice.GetContainers()
                .FirstOrDefault(x => x.ContainerType == "MotorModule"), migratedFullArticle,
            updatedArticles);
    }

    /// <summary>
    /// Replaces the container contents: existing articles are deleted first, then the given list is
    /// stored.
    /// </summary>
    public void UpdateArticlesInTransaction(IDevice device, string containerName, List<ArticleWithQuantity> articles)
    {
        ArticleSerializationHelper.DeleteArticlesInContainer(device, containerName);
        ArticleSerializationHelper.StoreArticlesInArticleContainer(device, containerName, articles);
    }

    /// <summary>
    /// Builds a writable converter persistence over the given graph; each call creates a new
    /// instance, so it is only valid within that command's callback.
    /// </summary>
    private static ConverterPersistence GetConverterPersistence(IGraph graph)
    {
        var propertyPersistence = new TstPropertyPersistence(graph);
        var accessor = new PersistenceAccessor();
        accessor.Set(propertyPersistence);
        return new ConverterPersistence(accessor);
    }
}

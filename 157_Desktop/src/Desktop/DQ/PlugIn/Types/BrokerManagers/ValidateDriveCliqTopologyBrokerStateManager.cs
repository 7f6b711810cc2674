/*
 * Persists a DriveCliq topology validation result in per-accessor persistent storage and rebuilds
 * it from that storage. Each flag and count sits under its own key. Connections, unused endpoints
 * and availability data sit under keys as JSON text, and unused endpoints need their own
 * converter. GetResult, SetResult and DeleteResult must use the same set of keys, so a key added
 * to one has to be added to all three. Writes and deletes are sent as one batch of storage
 * changes.
 */
using System.Collections.Generic;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Desktop.DQ.PlugIn.Types.Article;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Validation;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Endpoints;

namespace Desktop.DQ.PlugIn.Types.BrokerManagers;

internal sealed class ValidateDriveCliqTopologyBrokerStateManager
    : BrokerStateManager<ValidateDriveCliqTopologyResult>
{
    /// <summary>
    /// This is handed to every StorageChangeVisitor so that flag changes use the provider's storage
    /// names.
    /// </summary>
    private readonly DriveCliqValidationFlagsStorageNameProvider _validationFlagsStorageNameProvider;

    public ValidateDriveCliqTopologyBrokerStateManager(IPersistentStorage storage, IReadOnlyAccessor? readOnlyAccessor)
        : base(storage, readOnlyAccessor)
    {
        _validationFlagsStorageNameProvider = new DriveCliqValidationFlagsStorageNameProvider();
    }

    /// <summary>
    /// Keys that are absent fall back to defaults instead of failing. A flag reads as false, a
    /// count as 0, a list as empty and availability as a new default object, so an accessor that
    /// was never validated gives a result with no errors set.
    /// </summary>
    public override ValidateDriveCliqTopologyResult? GetResult()
    {
        var dqTopologyAvailabilityData = GetTopologyAvailabilityData();

        var topologyData = new DQTopologyData
        {
            ValidationFlags = new ValidationFlags
            {
                HasCycleInTopologyError = GetValidationFlagFromStorage("HasCycleInTopologyError"),
                HasInvalidTM54FCombinationError = GetValidationFlagFromStorage("HasInvalidTM54FCombinationError"),
                MaxExtendedOrAdvancedSafetyCountExceededError = GetValidationFlagFromStorage(
                    "MaxExtendedOrAdvancedSafetyCountExceededError"),
                HasIslandInTopologyError =
                    GetValidationFlagFromStorage("HasIslandInTopologyError"),
                MaxDriveObjectsCountExceededError = GetValidationFlagFromStorage("MaxDriveObjectsCountExceededError"),
                MaxDriveObjectsCountPerLineExceededError = GetValidationFlagFromStorage(
                    "MaxDriveObjectsCountPerLineExceededError"),
                MaxHubCountExceededError = GetValidationFlagFromStorage("MaxHubCountExceededError"),
                ServoHighMixedWithOtherError =
                    GetValidationFlagFromStorage("ServoHighMixedWithOtherError"),
                Max4ExtendedOrAdvancedOnOneLineError = GetValidationFlagFromStorage(
                    "Max4ExtendedOrAdvancedOnOneLineError"),
                MaxHighPerformanceTMCountPerLineExceededError =
                    GetValidationFlagFromStorage("MaxHighPerformanceTMCountPerLineExceededError"),
                IncompatibleSamplingTimesOnLineError =
                    GetValidationFlagFromStorage("IncompatibleSamplingTimesOnLineError"),
                MaxAxisCountPerLineExceededWithCuaFirstError =
                    GetValidationFlagFromStorage("MaxAxisCountPerLineExceededWithCuaFirstError"),
                MaxAxisCountPerLineExceededWithNotCuaFirstError =
                    GetValidationFlagFromStorage("MaxAxisCountPerLineExceededWithNotCuaFirstError"),
                ManualReroutingNotSupportedError =
                    GetValidationFlagFromStorage("ManualReroutingNotSupportedError"),
                ParallelLineModuleWiringError =
                    GetValidationFlagFromStorage("ParallelLineModuleWiringError")
            },
            ValidationValues = new ValidationValues
            {
                UnusedEndpoints = GetListFromStorage<DriveCliqEndpoint>("DriveCliqUnusedEndpoints",
                    new DriveCliqEndpointJsonConverter()),
                DriveObjectsCount = GetValidationValueFromStorage("DriveObjectsCount"),
                DriveObjectsCountPerLine = GetValidationValueFromStorage("DriveObjectsCountPerLine"),
                HubCount =
                    GetValidationValueFromStorage("HubCount"),
                ExtendedOrAdvancedSafetyCount =
                    GetValidationValueFromStorage("ExtendedOrAdvancedSafetyCount"),
                MaxHighPerformanceTMCount =
                    GetValidationValueFromStorage("MaxHighPerformanceTMCount")
            },
            Connections = GetValidatedConnections()
        };

        return new ValidateDriveCliqTopologyResult
        {
            Availability = dqTopologyAvailabilityData,
            Topology = topologyData
        };
    }

    /// <summary>
    /// A null result deletes everything stored. A result equal to the one rebuilt from storage
    /// writes nothing, so repeated identical results cause no storage changes. Otherwise the flag
    /// changes from the visitor come first in the batch, followed by one JSON change per property.
    /// </summary>
    public override void SetResult(ValidateDriveCliqTopologyResult? result)
    {
        if (result is null)
        {
            DeleteResult();
            return;
        }

        if (result.Equals(GetResult()))
            return;
        
        // Flags may be null, and then the visitor produces no flag changes and only the serialized
        // properties are written.
        var storageChangeVisitor = new StorageChangeVisitor(_readOnlyAccessor, _validationFlagsStorageNameProvider);
        result.Topology.ValidationFlags?.Accept(storageChangeVisitor);

        // Counts are serialized too. For example, DriveObjectsCount 12 is stored as the text "12"
        // under "DriveObjectsCount".
        var changes = new List<PersistentStorageChange>(storageChangeVisitor.StorageChanges)
        {
            CreateSerializablePropertyChange(result.Topology.Connections,
                "DriveCliqConnections"),
            CreateSerializablePropertyChange(result.Availability,
                "TopologyAvailableData"),
            CreateSerializablePropertyChange(result.Topology.ValidationValues.UnusedEndpoints,
                "DriveCliqUnusedEndpoints",
                new DriveCliqEndpointJsonConverter()),
            CreateSerializablePropertyChange(result.Topology.ValidationValues.DriveObjectsCount,
                "DriveObjectsCount"),
            CreateSerializablePropertyChange(result.Topology.ValidationValues.DriveObjectsCountPerLine,
                "DriveObjectsCountPerLine"),
            CreateSerializablePropertyChange(result.Topology.ValidationValues.ExtendedOrAdvancedSafetyCount,
                "ExtendedOrAdvancedSafetyCount"),
            CreateSerializablePropertyChange(result.Topology.ValidationValues.HubCount,
                "HubCount"),
            CreateSerializablePropertyChange(result.Topology.ValidationValues.MaxHighPerformanceTMCount,
                "MaxHighPerformanceTMCount")
        };

        _storage.MakeBatchChanges(changes);
    }

    /// <summary>
    /// The flag changes come from visiting a new default ValidationFlags object, so flag keys take
    /// the visitor's changes for default flags, while every other key is removed outright in the
    /// same batch.
    /// </summary>
    public override void DeleteResult()
    {
        var storageChangeVisitor = new StorageChangeVisitor(_readOnlyAccessor, _validationFlagsStorageNameProvider);
        new ValidationFlags().Accept(storageChangeVisitor);

        var changes = new List<PersistentStorageChange>(storageChangeVisitor.StorageChanges)
        {
            PersistentStorageChange.Remove(_readOnlyAccessor,
                "DriveCliqUnusedEndpoints"),
            PersistentStorageChange.Remove(_readOnlyAccessor, "DriveCliqConnections"),
            PersistentStorageChange.Remove(_readOnlyAccessor, "TopologyAvailableData"),
            PersistentStorageChange.Remove(_readOnlyAccessor, "DriveObjectsCount"),
            PersistentStorageChange.Remove(_readOnlyAccessor,
                "DriveObjectsCountPerLine"),
            PersistentStorageChange.Remove(_readOnlyAccessor,
                "ExtendedOrAdvancedSafetyCount"),
            PersistentStorageChange.Remove(_readOnlyAccessor, "HubCount"),
            PersistentStorageChange.Remove(_readOnlyAccessor,
                "MaxHighPerformanceTMCount")
        };

        _storage.MakeBatchChanges(changes);
    }

    private List<ValidatedDriveCliqConnection> GetValidatedConnections()
    {
        return GetListFromStorage<ValidatedDriveCliqConnection>("DriveCliqConnections");
    }

    /// <summary>
    /// A missing key gives a new default DqTopologyAvailabilityData instead of null.
    /// </summary>
    private DqTopologyAvailabilityData GetTopologyAvailabilityData()
    {
        return _storage.TryGetValue(_readOnlyAccessor, "TopologyAvailableData", out string? availableData)
            ? JsonConvert.DeserializeObject<DqTopologyAvailabilityData>(availableData)!
            : new DqTopologyAvailabilityData();
    }

    /// <summary>
    /// Values missing from storage count as not set.
    /// </summary>
    private bool GetValidationFlagFromStorage(string flagName)
    {
        return _storage.TryGetValue(_readOnlyAccessor, flagName, out bool flagValue)
            ? flagValue
            : false;
    }

    private int GetValidationValueFromStorage(string valueName)
    {
        return _storage.TryGetValue(_readOnlyAccessor, valueName, out int intValue)
            ? intValue
            : 0;
    }

    private List<T> GetListFromStorage<T>(string listName)
    {
        return GetListFromStorage<T>(listName, null!);
    }

    /// <summary>
    /// A null converter, as passed by the single-argument overload, selects plain deserialization.
    /// A missing key gives a new empty list.
    /// </summary>
    private List<T> GetListFromStorage<T>(string listName, JsonConverter jsonConverter)
    {
        return _storage.TryGetValue(_readOnlyAccessor, listName, out string? json)
            ? jsonConverter is not null
                ? JsonConvert.DeserializeObject<List<T>>(json, jsonConverter)!
                : JsonConvert.DeserializeObject<List<T>>(json)! 
            : [];
    }

    private PersistentStorageChange CreateSerializablePropertyChange(object propetyValue, string propertyName)
    {
        return CreateSerializablePropertyChange(propetyValue, propertyName, null!);
    }

    /// <summary>
    /// A null converter selects plain serialization. Empty serialized text removes the key instead
    /// of writing an empty value, so the storage never holds an empty entry under these keys.
    /// </summary>
    private PersistentStorageChange CreateSerializablePropertyChange(object propetyValue, string propertyName, JsonConverter jsonConverter)
    {
        var serializedProperty = jsonConverter is not null
            ? JsonConvert.SerializeObject(propetyValue, jsonConverter) 
            : JsonConvert.SerializeObject(propetyValue);

        return !string.IsNullOrEmpty(serializedProperty)
            ? PersistentStorageChange.SetValue(_readOnlyAccessor, propertyName, serializedProperty)
            : PersistentStorageChange.Remove(_readOnlyAccessor, propertyName);
    }
}

/*
 * Collects the string keys under which topology editor state, validation results and per-line
 * counts are read and written, so every reader and writer uses one spelling. Each value is a
 * literal equal to the constant's own name, so renaming a constant leaves the key unchanged, while
 * editing a literal changes it. Being const fields, the values are copied into every referencing
 * assembly at compile time. A changed value takes effect there only after those assemblies are
 * rebuilt.
 */
namespace Shared.Common.Infrastructure.PropertyNames.DriveCliq;

public static class DriveCliqStoragePropertyNames
{
    public const string DqEditorSelectedDeviceId = "DqEditorSelectedDeviceId";
    public const string TopologyValidationState = "TopologyValidationState";
    public const string DriveCliqUnusedEndpoints = "DriveCliqUnusedEndpoints";
    public const string DriveCliqConnections = "DriveCliqConnections";
    public const string TopologyAvailableData = "TopologyAvailableData";
    /// <summary>
    /// Each key ending in Error names one topology rule violation on its own, so a new rule needs
    /// its own constant here.
    /// </summary>
    public const string ServoHighMixedWithOtherError = "ServoHighMixedWithOtherError";
    public const string Max4ExtendedOrAdvancedOnOneLineError = "Max4ExtendedOrAdvancedOnOneLineError";
    public const string HasCycleInTopologyError = "HasCycleInTopologyError";
    public const string HasInvalidTM54FCombinationError = "HasInvalidTM54FCombinationError";
    public const string MaxExtendedOrAdvancedSafetyCountExceededError = "MaxExtendedOrAdvancedSafetyCountExceededError";
    public const string HasIslandInTopologyError = "HasIslandInTopologyError";
    public const string MaxDriveObjectsCountExceededError = "MaxDriveObjectsCountExceededError";
    public const string MaxDriveObjectsCountPerLineExceededError = "MaxDriveObjectsCountPerLineExceededError";
    public const string MaxHubCountExceededError = "MaxHubCountExceededError";
    public const string MaxHighPerformanceTMCountPerLineExceededError = "MaxHighPerformanceTMCountPerLineExceededError";
    public const string IncompatibleSamplingTimesOnLineError = "IncompatibleSamplingTimesOnLineError";
    public const string MaxAxisCountPerLineExceededWithCuaFirstError = "MaxAxisCountPerLineExceededWithCuaFirstError";
    public const string MaxAxisCountPerLineExceededWithNotCuaFirstError = "MaxAxisCountPerLineExceededWithNotCuaFirstError";
    public const string ManualReroutingNotSupportedError = "ManualReroutingNotSupportedError";
    public const string ParallelLineModuleWiringError = "ParallelLineModuleWiringError";
    /// <summary>
    /// The count keys pair by name with the limit errors above, for example HubCount with
    /// MaxHubCountExceededError and DriveObjectsCountPerLine with
    /// MaxDriveObjectsCountPerLineExceededError.
    /// </summary>
    public const string ExtendedOrAdvancedSafetyCount = "ExtendedOrAdvancedSafetyCount";
    public const string DriveObjectsCount = "DriveObjectsCount";
    public const string DriveObjectsCountPerLine = "DriveObjectsCountPerLine";
    public const string HubCount = "HubCount";
    public const string MaxHighPerformanceTMCount = "MaxHighPerformanceTMCount";
}

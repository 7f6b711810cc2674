/*
 * Supplies the fixed storage names of the DRIVE-CLiQ topology validation error flags. GetNames
 * returns the same shared static sequence on every call.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel.Commons;


namespace Desktop.DQ.PlugIn.Types;

public sealed class DriveCliqValidationFlagsStorageNameProvider : IValidationFlagsStorageNameProvider
{
    /// <summary>
    /// Fifteen error flag names. A name added here is reported by GetNames to every caller of this
    /// provider.
    /// </summary>
    public static readonly IEnumerable<string> ValidationNames =
    [
        "HasCycleInTopologyError",
        "HasInvalidTM54FCombinationError",
        "MaxExtendedOrAdvancedSafetyCountExceededError",
        "HasIslandInTopologyError",
        "MaxDriveObjectsCountExceededError",
        "MaxDriveObjectsCountPerLineExceededError",
        "MaxHubCountExceededError",
        "ServoHighMixedWithOtherError",
        "Max4ExtendedOrAdvancedOnOneLineError",
        "MaxHighPerformanceTMCountPerLineExceededError",
        "IncompatibleSamplingTimesOnLineError",
        "MaxAxisCountPerLineExceededWithCuaFirstError",
        "MaxAxisCountPerLineExceededWithNotCuaFirstError",
        "ManualReroutingNotSupportedError",
        "ParallelLineModuleWiringError"
    ];

    public IEnumerable<string> GetNames()
    {
        return ValidationNames;
    }
}

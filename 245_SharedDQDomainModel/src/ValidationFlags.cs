/*
 * Holds one boolean per topology-level DRIVE-CLiQ error and gives these flags value semantics.
 * Clone copies every flag into a new instance, Equals compares all fifteen flags, and GetHashCode
 * combines the same fifteen, so instances with equal flags also hash equally. Only the flags
 * declared here take part; anything held by ValidationFlagsBase is neither cloned nor compared.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.DQ.DomainModel;

/// <summary>
/// Error flags of a DRIVE-CLiQ topology as the topology validation sets them (per connection flags are in
/// <see cref="ConnectionValidationFlags"/>).
/// </summary>
public sealed class ValidationFlags : ValidationFlagsBase, ICloneable<ValidationFlags>, IEquatable<ValidationFlags>
{
    /// <summary>
    /// Every flag starts false, so a new instance reports no error until validation sets one.
    /// </summary>
    public bool HasCycleInTopologyError { get; set; }

    public bool HasInvalidTM54FCombinationError { get; set; }

    public bool HasIslandInTopologyError { get; set; }

    public bool IncompatibleSamplingTimesOnLineError { get; set; }

    public bool ManualReroutingNotSupportedError { get; set; }

    public bool Max4ExtendedOrAdvancedOnOneLineError { get; set; }

    public bool MaxAxisCountPerLineExceededWithCuaFirstError { get; set; }

    public bool MaxAxisCountPerLineExceededWithNotCuaFirstError { get; set; }

    public bool MaxDriveObjectsCountExceededError { get; set; }

    public bool MaxDriveObjectsCountPerLineExceededError { get; set; }

    public bool MaxExtendedOrAdvancedSafetyCountExceededError { get; set; }

    public bool MaxHighPerformanceTMCountPerLineExceededError { get; set; }

    public bool MaxHubCountExceededError { get; set; }

    public bool ParallelLineModuleWiringError { get; set; }

    public bool ServoHighMixedWithOtherError { get; set; }

    /// <summary>
    /// A new flag must also be added here, in Equals and in GetHashCode. A flag left out of this
    /// initializer comes back false in the copy, whatever the source held.
    /// </summary>
    public ValidationFlags Clone()
    {
        return new ValidationFlags
        {
            HasCycleInTopologyError = HasCycleInTopologyError,
            HasInvalidTM54FCombinationError = HasInvalidTM54FCombinationError,
            HasIslandInTopologyError = HasIslandInTopologyError,
            IncompatibleSamplingTimesOnLineError = IncompatibleSamplingTimesOnLineError,
            ManualReroutingNotSupportedError = ManualReroutingNotSupportedError,
            Max4ExtendedOrAdvancedOnOneLineError = Max4ExtendedOrAdvancedOnOneLineError,
            MaxAxisCountPerLineExceededWithCuaFirstError = MaxAxisCountPerLineExceededWithCuaFirstError,
            MaxAxisCountPerLineExceededWithNotCuaFirstError = MaxAxisCountPerLineExceededWithNotCuaFirstError,
            MaxDriveObjectsCountExceededError = MaxDriveObjectsCountExceededError,
            MaxDriveObjectsCountPerLineExceededError = MaxDriveObjectsCountPerLineExceededError,
            MaxExtendedOrAdvancedSafetyCountExceededError = MaxExtendedOrAdvancedSafetyCountExceededError,
            MaxHighPerformanceTMCountPerLineExceededError = MaxHighPerformanceTMCountPerLineExceededError,
            MaxHubCountExceededError = MaxHubCountExceededError,
            ParallelLineModuleWiringError = ParallelLineModuleWiringError,
            ServoHighMixedWithOtherError = ServoHighMixedWithOtherError
        };
    }

    /// <summary>
    /// Null, or any object that is not a ValidationFlags, gives false through the as cast; the
    /// class is sealed, so there are no subclasses to consider.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as ValidationFlags);

    public bool Equals(ValidationFlags other)
    {
        // A null argument gives false before any flag is read; after that, the comparison stops at
        // the first flag that differs.
        return other is not null &&
               HasCycleInTopologyError == other.HasCycleInTopologyError &&
               HasInvalidTM54FCombinationError == other.HasInvalidTM54FCombinationError &&
               HasIslandInTopologyError == other.HasIslandInTopologyError &&
               IncompatibleSamplingTimesOnLineError == other.IncompatibleSamplingTimesOnLineError &&
               ManualReroutingNotSupportedError == other.ManualReroutingNotSupportedError &&
               Max4ExtendedOrAdvancedOnOneLineError == other.Max4ExtendedOrAdvancedOnOneLineError &&
               MaxAxisCountPerLineExceededWithCuaFirstError == other.MaxAxisCountPerLineExceededWithCuaFirstError &&
               MaxAxisCountPerLineExceededWithNotCuaFirstError == other.MaxAxisCountPerLineExceededWithNotCuaFirstError &&
               MaxDriveObjectsCountExceededError == other.MaxDriveObjectsCountExceededError &&
               MaxDriveObjectsCountPerLineExceededError == other.MaxDriveObjectsCountPerLineExceededError &&
               MaxExtendedOrAdvancedSafetyCountExceededError == other.MaxExtendedOrAdvancedSafetyCountExceededError &&
               MaxHighPerformanceTMCountPerLineExceededError == other.MaxHighPerformanceTMCountPerLineExceededError &&
               MaxHubCountExceededError == other.MaxHubCountExceededError &&
               ParallelLineModuleWiringError == other.ParallelLineModuleWiringError &&
               ServoHighMixedWithOtherError == other.ServoHighMixedWithOtherError;
    }

    public override int GetHashCode()
    {
        // Combines the same fifteen flags that Equals compares, so equal instances always give
        // equal hashes. HashCode is seeded at random per process, so the result must not be stored
        // or compared across runs. Every flag has a public setter, so setting one changes the
        // hash; an instance must not be changed while it sits in a hash-based collection.
        var hash = new HashCode();
        hash.Add(HasCycleInTopologyError);
        hash.Add(HasInvalidTM54FCombinationError);
        hash.Add(HasIslandInTopologyError);
        hash.Add(IncompatibleSamplingTimesOnLineError);
        hash.Add(ManualReroutingNotSupportedError);
        hash.Add(Max4ExtendedOrAdvancedOnOneLineError);
        hash.Add(MaxAxisCountPerLineExceededWithCuaFirstError);
        hash.Add(MaxAxisCountPerLineExceededWithNotCuaFirstError);
        hash.Add(MaxDriveObjectsCountExceededError);
        hash.Add(MaxDriveObjectsCountPerLineExceededError);
        hash.Add(MaxExtendedOrAdvancedSafetyCountExceededError);
        hash.Add(MaxHighPerformanceTMCountPerLineExceededError);
        hash.Add(MaxHubCountExceededError);
        hash.Add(ParallelLineModuleWiringError);
        hash.Add(ServoHighMixedWithOtherError);
        return hash.ToHashCode();
    }
}

/*
 * Holds fifteen independent boolean error flags for one assignment and gives them value semantics.
 * Clone builds a new instance by copying each flag. Equals compares the same fifteen flags
 * pairwise, and GetHashCode feeds them into a HashCode, so two instances that compare equal also
 * hash equal. The three members must list the same properties. A flag missing from Clone is lost
 * on copy, one missing from Equals is ignored in comparison, and one hashed but not compared
 * breaks the rule that equal objects hash equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.CE.DomainModel.Validation;

/// <summary>
/// Single assignment validation flags.
/// </summary>
public sealed class AssignmentValidationFlags : ValidationFlagsBase, ICloneable<AssignmentValidationFlags>, IEquatable<AssignmentValidationFlags>
{
    /// <summary>
    /// Every flag starts false, so a new instance reports no error until something sets one through
    /// the public setters.
    /// </summary>
    public bool VectorXORServoError { get; set; }

    public bool MixedModeWithXxlowError { get; set; }

    public bool MaxLineModuleCountExceededError { get; set; }

    public bool DmmPerformanceCombinationError { get; set; }

    public bool NotDriveCliqCompatibleLineModuleError { get; set; }

    public bool MaxEncoderCountError { get; set; }

    public bool SingleAxisWithoutCUAError { get; set; }

    public bool OutOfScopeError { get; set; }

    public bool CombiNotSupportedError { get; set; }

    public bool MaxCombiParticipantsExceededError { get; set; }

    public bool CombiExpansionPulseFrequencyLimitError { get; set; }

    public bool MaxHighPerformanceAxisPerCUExceededError { get; set; }

    public bool Combi828DMaxDQHubCountExceededError { get; set; }

    public bool ParallelLineModuleSinumerikSupportError { get; set; }

    public bool IncompatibleConverterError { get; set; }

    /// <summary>
    /// Creates a copy of the <see cref="AssignmentValidationFlags"/>.
    /// </summary>
    /// <returns>A copy of this <see cref="AssignmentValidationFlags"/>.</returns>
    public AssignmentValidationFlags Clone()
    {
        // Copies each of the fifteen flags through an object initializer; the values are plain
        // bools, so later changes to the copy never reach the original.
        return new AssignmentValidationFlags
        {
            VectorXORServoError = VectorXORServoError,
            MixedModeWithXxlowError = MixedModeWithXxlowError,
            MaxLineModuleCountExceededError = MaxLineModuleCountExceededError,
            DmmPerformanceCombinationError = DmmPerformanceCombinationError,
            NotDriveCliqCompatibleLineModuleError = NotDriveCliqCompatibleLineModuleError,
            MaxEncoderCountError = MaxEncoderCountError,
            SingleAxisWithoutCUAError = SingleAxisWithoutCUAError,
            OutOfScopeError = OutOfScopeError,
            CombiNotSupportedError = CombiNotSupportedError,
            MaxCombiParticipantsExceededError = MaxCombiParticipantsExceededError,
            CombiExpansionPulseFrequencyLimitError = CombiExpansionPulseFrequencyLimitError,
            MaxHighPerformanceAxisPerCUExceededError = MaxHighPerformanceAxisPerCUExceededError,
            Combi828DMaxDQHubCountExceededError = Combi828DMaxDQHubCountExceededError,
            ParallelLineModuleSinumerikSupportError = ParallelLineModuleSinumerikSupportError,
            IncompatibleConverterError = IncompatibleConverterError,
        };
    }

    public override bool Equals(object? obj)
    {
        // The same reference is equal without comparing any flag.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The as cast yields null both for a null obj and for any other type, and the typed Equals
        // returns false on null; because the class is sealed, only this exact type can match.
        return Equals(obj as AssignmentValidationFlags);
    }

    public bool Equals(AssignmentValidationFlags? other)
    {
        // True only when every flag matches. For example, two instances with only OutOfScopeError
        // set are equal, and setting MaxEncoderCountError on one of them makes this false. The &&
        // chain stops at the first mismatch.
        return other is not null &&
               VectorXORServoError == other.VectorXORServoError &&
               MixedModeWithXxlowError == other.MixedModeWithXxlowError &&
               MaxLineModuleCountExceededError == other.MaxLineModuleCountExceededError &&
               DmmPerformanceCombinationError == other.DmmPerformanceCombinationError &&
               NotDriveCliqCompatibleLineModuleError == other.NotDriveCliqCompatibleLineModuleError &&
               MaxEncoderCountError == other.MaxEncoderCountError &&
               SingleAxisWithoutCUAError == other.SingleAxisWithoutCUAError &&
               OutOfScopeError == other.OutOfScopeError &&
               CombiNotSupportedError == other.CombiNotSupportedError &&
               MaxCombiParticipantsExceededError == other.MaxCombiParticipantsExceededError &&
               CombiExpansionPulseFrequencyLimitError == other.CombiExpansionPulseFrequencyLimitError &&
               MaxHighPerformanceAxisPerCUExceededError == other.MaxHighPerformanceAxisPerCUExceededError &&
               Combi828DMaxDQHubCountExceededError == other.Combi828DMaxDQHubCountExceededError &&
               ParallelLineModuleSinumerikSupportError == other.ParallelLineModuleSinumerikSupportError &&
               IncompatibleConverterError == other.IncompatibleConverterError;
    }

    public override int GetHashCode()
    {
        // HashCode uses a per-process random seed, so the result suits in-memory sets and
        // dictionaries but must not be stored or compared across runs.
        var hash = new HashCode();
        // Hashes exactly the flags Equals compares. Because the setters are public, changing a
        // flag while the instance is a key in a hash-based collection changes its hash, and the
        // collection can no longer find it.
        hash.Add(VectorXORServoError);
        hash.Add(MixedModeWithXxlowError);
        hash.Add(MaxLineModuleCountExceededError);
        hash.Add(DmmPerformanceCombinationError);
        hash.Add(NotDriveCliqCompatibleLineModuleError);
        hash.Add(MaxEncoderCountError);
        hash.Add(SingleAxisWithoutCUAError);
        hash.Add(OutOfScopeError);
        hash.Add(CombiNotSupportedError);
        hash.Add(MaxCombiParticipantsExceededError);
        hash.Add(CombiExpansionPulseFrequencyLimitError);
        hash.Add(MaxHighPerformanceAxisPerCUExceededError);
        hash.Add(Combi828DMaxDQHubCountExceededError);
        hash.Add(ParallelLineModuleSinumerikSupportError);
        hash.Add(IncompatibleConverterError);
        return hash.ToHashCode();
    }

}

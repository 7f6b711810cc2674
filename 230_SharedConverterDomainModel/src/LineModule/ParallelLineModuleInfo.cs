using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.LineModule;

/// <summary>
/// Represents information about a parallel line module.
/// </summary>
public sealed class ParallelLineModuleInfo : ICloneable<ParallelLineModuleInfo>, IEquatable<ParallelLineModuleInfo>
{
    /// <summary>
    /// Gets the number of transformer windings.
    /// </summary>
    public required int TransformerWindings { get; init; }

    /// <summary>
    /// Gets the maximum number of parallel line modules.
    /// </summary>
    public required int MaxParallel { get; init; }

    /// <summary>
    /// Creates a deep copy of the <see cref="ParallelLineModuleInfo"/> instance.
    /// </summary>
    /// <returns>A new instance of <see cref="ParallelLineModuleInfo"/> with the same values.</returns>
    public ParallelLineModuleInfo Clone()
    {
        // Both properties are ints, so copying them yields a fully independent instance.
        return new ParallelLineModuleInfo
        {
            TransformerWindings = TransformerWindings, MaxParallel = MaxParallel
        };
    }

    /// <summary>
    /// Anything that is not a ParallelLineModuleInfo, including null, becomes null here and so
    /// compares unequal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return Equals(obj as ParallelLineModuleInfo);
    }

    public bool Equals(ParallelLineModuleInfo? other)
    {
        if (other is null) return false;
        if (TransformerWindings != other.TransformerWindings) return false;
        if (MaxParallel != other.MaxParallel) return false;
        return true;
    }

    /// <summary>
    /// Combines exactly the two fields Equals compares, so equal instances always hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(TransformerWindings, MaxParallel);
}

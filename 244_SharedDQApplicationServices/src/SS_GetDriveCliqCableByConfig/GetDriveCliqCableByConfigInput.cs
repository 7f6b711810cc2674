/*
 * Request value wrapping one CableQueryInput. The constructor stores the result of CloneSafe
 * rather than the passed reference, and Clone goes back through that constructor.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;

public sealed class GetDriveCliqCableByConfigInput :
    ICloneable<GetDriveCliqCableByConfigInput>,
    IEquatable<GetDriveCliqCableByConfigInput>
{
    public CableQueryInput CableQueryInput { get; }

    public GetDriveCliqCableByConfigInput(CableQueryInput cableQueryInput)
        => CableQueryInput = cableQueryInput.CloneSafe();

    /// <summary>
    /// Passing through the constructor runs CloneSafe again, so the clone holds what CloneSafe
    /// returns for this instance's query, not the same reference.
    /// </summary>
    public GetDriveCliqCableByConfigInput Clone() => new(CableQueryInput);

    public override bool Equals(object? obj) => Equals(obj as GetDriveCliqCableByConfigInput);

    public bool Equals(GetDriveCliqCableByConfigInput? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // The default comparer treats two null queries as equal and a single null as unequal.
        // Otherwise it defers to CableQueryInput's own Equals.
        return EqualityComparer<CableQueryInput>.Default.Equals(CableQueryInput, other.CableQueryInput);
    }

    public override int GetHashCode() => HashCode.Combine(CableQueryInput);
}

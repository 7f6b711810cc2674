/*
 * Holds the discretized load made by the calculation job and gives it value semantics. Two results
 * are equal when their loads match, and cloning copies the load through the load's own Clone.
 */
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System;

namespace Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;

public class CalculateDiscretizedLoadResult : ICloneable<CalculateDiscretizedLoadResult>, IEquatable<CalculateDiscretizedLoadResult>
{
    public DiscretizedLoad DiscretizedLoad { get; set; }

    public CalculateDiscretizedLoadResult()
    {
    }

    public CalculateDiscretizedLoadResult(DiscretizedLoad discretizedLoad)
    {
        this.DiscretizedLoad = discretizedLoad;
    }

    #region Overrides of Object

    public CalculateDiscretizedLoadResult Clone()
    {
        // The null-conditional call keeps a null load null in the clone instead of throwing.
        return new CalculateDiscretizedLoadResult(this.DiscretizedLoad?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // For an object of any other type the as-cast gives null, which the typed Equals turns
        // into false.
        return Equals(obj as CalculateDiscretizedLoadResult);
    }

    public bool Equals(CalculateDiscretizedLoadResult other)
    {
        // ObjectsEqual is a null-safe extension, so a null load equals only another null load.
        return other != null && 
               this.DiscretizedLoad.ObjectsEqual(other.DiscretizedLoad);
    }

    public override int GetHashCode()
    {
        // Hashes only the load, the single member that Equals compares.
        return HashCode.Combine(DiscretizedLoad);
    }

    #endregion
}

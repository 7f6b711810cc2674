/*
 * Lets a type act as its own EqualityComparer: derived classes must override Equals(object) and
 * GetHashCode, and the comparer methods route to those overrides after handling nulls. Two nulls
 * are equal, and a null hashes to 0.
 */
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons;

public abstract class EqualityComparerBase<T> : EqualityComparer<T>
{
    #region Methods

    public abstract override bool Equals(object obj);
    public abstract override int GetHashCode();

    public override bool Equals(T x, T y)
    {
        if (x == null && y == null)
        {
            return true;
        }

        if (x == null || y == null)
        {
            return false;
        }

        // T is unconstrained, so this binds to object.Equals and dispatches to the derived
        // override.
        return x.Equals(y);
    }

    public override int GetHashCode(T obj)
    {
        if (obj == null)
        {
            return 0;
        }

        return obj.GetHashCode();
    }
    #endregion Methods
}

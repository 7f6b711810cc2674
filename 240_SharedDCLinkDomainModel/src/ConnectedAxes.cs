/*
 * Wraps a list of AxisInformation entries as a serializable, cloneable object whose equality and
 * hash follow the list contents in order rather than the list instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainModel;

[Serializable]
public class ConnectedAxes : EqualityComparerBase<ConnectedAxes>, ICloneable<ConnectedAxes>
{
    public List<AxisInformation> Axes { get; set; }

    public ConnectedAxes()
    {
        this.Axes = new List<AxisInformation>();
    }

    /// <summary>
    /// Keeps the caller's list itself, so later changes the caller makes to that list show up here;
    /// Clone gives a detached copy.
    /// </summary>
    public ConnectedAxes(List<AxisInformation> axes)
    {
        this.Axes = axes;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.Axes.GetEnumerableHashCode());
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj)) return true;
        if (obj is not ConnectedAxes item)
        {
            return false;
        }

        if (!this.Axes.SequenceEqualSafe(item.Axes))
        {
            return false;
        }
        return true;
    }

    public ConnectedAxes Clone()
    {
        // ToList always produces a new List, so the clone never shares the list object with the
        // original.
        return new ConnectedAxes(this.Axes.CloneEnumerable().ToList());
    }
}

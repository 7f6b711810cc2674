/*
 * Pairs an axis identifier with its power curve, a list of CurvePoint2D points, and gives the pair
 * value equality: the same AxisId by ordinal string comparison and the same points in the same
 * order.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Linq;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.DCLink.DomainModel;
public class PowerCurves : EqualityComparerBase<PowerCurves>, ICloneable<PowerCurves>
{
    public string AxisId { get; }

    /// <summary>
    /// The property is get-only but the List itself stays mutable, and the constructor stores the
    /// caller's list without copying it.
    /// </summary>
    public List<CurvePoint2D> PowerCurve { get; }

    public PowerCurves(string axisId, List<CurvePoint2D> powerCurve)
    {
        this.AxisId = axisId;
        this.PowerCurve = powerCurve;
    }

    public PowerCurves Clone()
    {
        // ToList gives the clone its own list, while the immutable AxisId string can be shared.
        return new PowerCurves(AxisId, PowerCurve.CloneEnumerable().ToList());
    }

     public override bool Equals(object? obj)
    {
        if(obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj)) return true;
        if (!(obj is PowerCurves item))
        {
            return false;
        }

        if (!string.Equals(this.AxisId, item.AxisId))
        {
            return false;
        }

        if (!this.PowerCurve.SequenceEqualSafe(item.PowerCurve))
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.AxisId, this.PowerCurve.GetEnumerableHashCode());
    }
}

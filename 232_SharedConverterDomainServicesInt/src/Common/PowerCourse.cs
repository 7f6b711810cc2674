/*
 * Holds a sequence of power values with a DeltaT. A course counts as valid only when DeltaT is set
 * and the list is non-null with at least one value.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.Common;

public class PowerCourse : EqualityComparerBase<PowerCourse>, ICloneable<PowerCourse>
{
    public double? DeltaT { get; }

    public IReadOnlyList<double> PowerValues { get; }

    /// <summary>
    /// The default course has an empty list and no DeltaT, so IsValid returns false for it.
    /// </summary>
    public PowerCourse()
    {
        PowerValues = new List<double>();
        DeltaT = null;
    }

    public PowerCourse(IReadOnlyList<double> powerValues, double? deltaT)
    {
        PowerValues = powerValues;
        DeltaT = deltaT;
    }

    public bool IsValid()
    {
        return this.DeltaT.HasValue && this.PowerValues != null && this.PowerValues.Count > 0;
    }

    public PowerCourse Clone()
    {
        // Clone copies the values into a new list and keeps a null list as null.
        return new PowerCourse(this.PowerValues != null ? new List<double>(this.PowerValues) : null, this.DeltaT);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not PowerCourse powerHourCourse)
            return false;

        if (!this.PowerValues.SequenceEqualSafe(powerHourCourse.PowerValues))
            return false;

        // DeltaT is compared with IsEqual, after PowerValues were compared element by element.
        if (!this.DeltaT.IsEqual(powerHourCourse.DeltaT))
            return false;

        return true;
    }

    public override int GetHashCode() => HashCode.Combine(this.PowerValues.GetEnumerableHashCode(), this.DeltaT);

}

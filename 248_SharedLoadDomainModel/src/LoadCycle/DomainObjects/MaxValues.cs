/*
 * Holds discretized maximum values of a load cycle as plain settable properties behind
 * IDiscretizedMaxValues. The Double alias points to Siemens.Sizer.Significance.Compare.Double, so
 * inside this file Double.IsEqual is that helper, not a System.Double member. Equals compares
 * floating-point values with that helper and uses Object.Equals for the switching count.
 * GetHashCode combines the same nine properties.
 */
using Shared.Common.DomainModel.Commons.Load;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects;

/// <summary>
/// Without ISerializable, [Serializable] gives the default field-based serialization of the
/// auto-property backing fields, so no constructor or key names are needed.
/// </summary>
[Serializable]
public class MaxValues : IDiscretizedMaxValues, IEquatable<MaxValues>
{
    /// <inheritdoc />
    public double MaximumWorkLoad { get; set; }

    /// <inheritdoc />
    public double MaximumWorkSpeedAtMaximumWorkLoad { get; set; }

    /// <inheritdoc />
    public double MaximumWorkSpeed { get; set; }

    /// <inheritdoc />
    public int SignOfWorkLoad { get; set; }

    /// <inheritdoc />
    public double AccelerationAtMaximumWorkLoad { get; set; }

    /// <inheritdoc />
    public double SumOfInertiaLoadSide { get; set; }

    /// <inheritdoc />
    public double AdditionalInertiaMotorSide { get; set; }

    /// <inheritdoc />
    public int TotalSwitchingOperations { get; set; }

    /// <inheritdoc />
    public double? MaximumStaticWorkLoad { get; set; }

    /// <inheritdoc />
    public double? MinimumConstantWorkSpeed { get; set; }

    /// <inheritdoc />
    public override bool Equals (object? obj)
    {
        // A null argument or another type becomes null through the as-cast, and the typed overload
        // returns false.
        return Equals (obj as MaxValues);
    }

    /// <inheritdoc />
    public bool Equals (MaxValues? other)
    {
        // Floating-point properties, including the nullable MaximumStaticWorkLoad and the int
        // SignOfWorkLoad, go through Double.IsEqual rather than ==. TotalSwitchingOperations goes
        // through Object.Equals, which boxes both ints and compares their values.
        return other != null && Double.IsEqual (AccelerationAtMaximumWorkLoad, other.AccelerationAtMaximumWorkLoad) &&
            Double.IsEqual (AdditionalInertiaMotorSide, other.AdditionalInertiaMotorSide) &&
            Double.IsEqual (MaximumWorkSpeed, other.MaximumWorkSpeed) &&
            Double.IsEqual (MaximumWorkSpeedAtMaximumWorkLoad, other.MaximumWorkSpeedAtMaximumWorkLoad) && Double.IsEqual (MaximumWorkLoad, other.MaximumWorkLoad) &&
            Double.IsEqual (MaximumStaticWorkLoad, other.MaximumStaticWorkLoad) && Double.IsEqual (SumOfInertiaLoadSide, other.SumOfInertiaLoadSide) &&
            Object.Equals (TotalSwitchingOperations, other.TotalSwitchingOperations) && Double.IsEqual (SignOfWorkLoad, other.SignOfWorkLoad);
    }

    /// <inheritdoc />
    public override int GetHashCode ()
    {
        // Nine values exceed the eight-argument limit of HashCode.Combine, so the hash is built
        // with Add in the same order as the comparisons in Equals.
        var hashCode = new HashCode ();
        hashCode.Add (AccelerationAtMaximumWorkLoad);
        hashCode.Add (AdditionalInertiaMotorSide);
        hashCode.Add (MaximumWorkSpeed);
        hashCode.Add (MaximumWorkSpeedAtMaximumWorkLoad);
        hashCode.Add (MaximumWorkLoad);
        hashCode.Add (MaximumStaticWorkLoad);
        hashCode.Add (SumOfInertiaLoadSide);
        hashCode.Add (TotalSwitchingOperations);
        hashCode.Add (SignOfWorkLoad);
        return hashCode.ToHashCode ();
    }
}

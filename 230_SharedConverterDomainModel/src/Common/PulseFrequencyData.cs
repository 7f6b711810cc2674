#region

using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

#endregion

namespace Shared.Converter.DomainModel.Common;

/// <summary>
/// Value object that represents pulse frequency data. The actual pulse frequency and the available
/// pulse frequencies.
/// </summary>
public sealed class PulseFrequencyData : EqualityComparerBase<PulseFrequencyData>, IEquatable<PulseFrequencyData>, ICloneable<PulseFrequencyData>
{
    /// <summary>
    /// Gets the actual pulse frequency in milli Hertz or null if the actual pulse frequency is not set.
    /// Note that the actual pulse frequency is normally continuous and not limited to the available choices.
    /// </summary>
    public double? ActualPulseFrequency
    {
        get;
    }

    /// <summary>
    /// Gets the available pulse frequencies in milli Hertz or an empty list (not null) if there are no available
    /// pulse frequencies.
    /// </summary>
    public IEnumerable<int?> AvailablePulseFrequencies
    {
        get;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="PulseFrequencyData"/> class. Initializes the instance with
    /// default values.
    /// </summary>
    public PulseFrequencyData()
    {
        ActualPulseFrequency = null;
        // Empty rather than null, so Equals, GetHashCode and Clone can enumerate the choices
        // without a null check.
        AvailablePulseFrequencies = Enumerable.Empty<int?>();
    }

    /// <summary>
    /// Creates a new instance of the <see cref="PulseFrequencyData"/> class. Initializes the new instance with
    /// the specified values.
    /// </summary>
    /// <param name="actualPulseFrequency">Actual pulse frequency in milli Hertz or null, if the actual pulse frequency
    /// is not set.</param>
    /// <param name="availablePulseFrequencies">Available pulse frequencies in milli Hertz or null, if the available
    /// pulse frequencies should be set to an empty list.</param>
    public PulseFrequencyData(double? actualPulseFrequency, IEnumerable<int?>? availablePulseFrequencies)
    {
        ActualPulseFrequency = actualPulseFrequency;
        // Copy the caller's sequence into an array so that later changes to the source cannot
        // alter this instance. A null argument becomes an empty sequence, so the property is never
        // null.
        var array = availablePulseFrequencies?.ToArray();
        AvailablePulseFrequencies = array ?? Enumerable.Empty<int?>();
    }

    /// <summary>
    /// Creates a deep clone of the current instance.
    /// </summary>
    /// <returns>A deep clone of the current instance.</returns>
    public PulseFrequencyData Clone()
    {
        // The choices are copied into a new array. Their elements are nullable ints held by value,
        // so the clone shares no mutable state with this instance.
        return new PulseFrequencyData(
            ActualPulseFrequency,
            AvailablePulseFrequencies.ToArray()
        );
    }

    // Override Equals and GetHashCode

    /// <summary>
    /// Checks if the current instance is equal to the specified object.
    /// </summary>
    /// <param name="obj">The object to compare.</param>
    /// <returns>True, if the specified object is of type <see cref="PulseFrequencyData"/> and
    /// the properties of that instance are equal to the corresponding properties of this instance. False,
    /// otherwise.</returns>
    public override bool Equals(object? obj)
    {
        // `as` yields null for any other type, which the typed overload treats as unequal.
        return Equals(obj as PulseFrequencyData);
    }

    /// <summary>
    /// Checks if the current instance is equal to the specified object.
    /// </summary>
    /// <param name="other">The object to compare.</param>
    /// <returns>True, if the specified object is of type <see cref="PulseFrequencyData"/> and
    /// the properties of that instance are equal to the corresponding properties of this instance. False,
    /// otherwise.</returns>
    public bool Equals(PulseFrequencyData? other)
    {
        // The set values are compared within a tolerance rather than exactly. The choices are
        // compared regardless of order, so {5000, 8000} equals {8000, 5000}.
        return other is not null &&
            Siemens.Sizer.Significance.Compare.Double.IsEqual(ActualPulseFrequency, other.ActualPulseFrequency) &&
            ObjectExtensions.SequenceEqualsSafeOrderNoMatters(AvailablePulseFrequencies, other.AvailablePulseFrequencies);
    }

    /// <summary>
    /// Gets a hash code that represents the values of this object.
    /// </summary>
    /// <returns>A hash code that represents the values of this object.</returns>
    public override int GetHashCode()
    {
        return HashCode.Combine(ActualPulseFrequency, AvailablePulseFrequencies.GetEnumerableHashCode());
    }
}

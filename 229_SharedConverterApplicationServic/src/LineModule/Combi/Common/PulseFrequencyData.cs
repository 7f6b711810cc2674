/*
 * Holds the pulse frequencies a converter offers, whether one can be chosen, and which one is
 * chosen. Properties are get-only, so to select another frequency, UpdateSelectedPulseFrequency
 * builds a new instance that reuses the available list and the flag. Clone copies the list into a
 * fresh List and keeps null as null.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// Pulse frequency data.
/// </summary>
public class PulseFrequencyData : EqualityComparerBase<PulseFrequencyData>, ICloneable<PulseFrequencyData>
{
    /// <inheritdoc/>
    public PulseFrequencyData(
        IReadOnlyList<int?> availablePulseFrequencies,
        bool pulseFrequencyIsSelectable,
        int? selectedPulseFrequency)
    {
        // The list is stored by reference, so later changes the caller makes to the passed
        // collection show through.
        this.AvailablePulseFrequencies = availablePulseFrequencies;
        this.PulseFrequencyIsSelectable = pulseFrequencyIsSelectable;
        this.SelectedPulseFrequency = selectedPulseFrequency;
    }

    /// <summary>
    /// The available pulse frequencies.
    /// </summary>
    public IReadOnlyList<int?> AvailablePulseFrequencies { get; }

    /// <summary>
    /// Flag indicator if the pulse frequency (<see cref="SelectedPulseFrequency"/>) can be selected or not.
    /// </summary>
    public bool PulseFrequencyIsSelectable { get; }

    /// <summary>
    /// The pulse frequency that is selected.
    /// </summary>
    public int? SelectedPulseFrequency { get; }

    /// <inheritdoc/>
    public PulseFrequencyData Clone() => new(
        this.AvailablePulseFrequencies != null ? new List<int?>(this.AvailablePulseFrequencies) : null,
        this.PulseFrequencyIsSelectable,
        this.SelectedPulseFrequency);

    /// <inheritdoc/>
    public override bool Equals(
        object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not PulseFrequencyData comp)
        {
            return false;
        }

        // The nullable selected frequencies compare with lifted ==: two nulls are equal, while 8
        // against null is unequal. The list goes through SequenceEqualsSafeOrderNoMatters, and the
        // flag through a plain check.
        return this.AvailablePulseFrequencies.SequenceEqualsSafeOrderNoMatters(comp.AvailablePulseFrequencies) &&
               this.PulseFrequencyIsSelectable == comp.PulseFrequencyIsSelectable &&
               this.SelectedPulseFrequency == comp.SelectedPulseFrequency;
    }

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(this.AvailablePulseFrequencies.GetEnumerableHashCode(), this.PulseFrequencyIsSelectable, this.SelectedPulseFrequency);
}

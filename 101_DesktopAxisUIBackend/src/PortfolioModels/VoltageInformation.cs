namespace Desktop.Axis.UI.Backend.PortfolioModels;

using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.NumericValue;

/// <summary>
/// Represents voltage information including voltage numeric inputs, mains phases, and frequency.
/// </summary>
public sealed class VoltageInformation : IEquatable<VoltageInformation>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="VoltageInformation"/> class.
    /// </summary>
    /// <param name="standardVoltageOfSupplySystem">The standard voltage of the supply system.</param>
    /// <param name="permanentlyDivergentSupplyVoltage">The permanently divergent supply voltage.</param>
    /// <param name="mainsPhases">The number of mains phases.</param>
    /// <param name="frequency">The supply frequency.</param>
    public VoltageInformation(
        NumericInputValue standardVoltageOfSupplySystem,
        NumericInputValue permanentlyDivergentSupplyVoltage,
        int mainsPhases,
        int frequency)
    {
        // Nothing is validated here. Null voltages and any phase or frequency count are stored as
        // given.
        NumericInputStandardVoltageOfSupplySystem = standardVoltageOfSupplySystem;
        NumericInputPermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
        MainsPhases = mainsPhases;
        Frequency = frequency;
    }

    /// <summary>
    /// Gets the standard voltage of the supply system.
    /// </summary>
    public NumericInputValue NumericInputStandardVoltageOfSupplySystem { get; }

    /// <summary>
    /// Gets the permanently divergent supply voltage.
    /// </summary>
    public NumericInputValue NumericInputPermanentlyDivergentSupplyVoltage { get; }

    /// <summary>
    /// Gets the number of mains phases.
    /// </summary>
    public int MainsPhases { get; }

    /// <summary>
    /// Gets the supply frequency.
    /// </summary>
    public int Frequency { get; }

    /// <inheritdoc />
    public override bool Equals(object obj) => Equals(obj as VoltageInformation);

    /// <inheritdoc />
    public bool Equals(VoltageInformation other) =>
        other != null
        && EqualityComparer<NumericInputValue>.Default.Equals(NumericInputStandardVoltageOfSupplySystem, other.NumericInputStandardVoltageOfSupplySystem)
        && EqualityComparer<NumericInputValue>.Default.Equals(NumericInputPermanentlyDivergentSupplyVoltage, other.NumericInputPermanentlyDivergentSupplyVoltage)
        && MainsPhases == other.MainsPhases
        && Frequency == other.Frequency;

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Each field is folded in as hash * factor + fieldHash, so field order changes the result.
        // Combine exactly the four fields that Equals compares, or equal instances could land in
        // different hash buckets.
        const int seed = -1948245695;
        const int factor = -1521134295;

        // Lets the multiplications wrap on overflow instead of throwing when the project compiles
        // with checked arithmetic.
        unchecked
        {
            int hash = seed;
            // The default comparer hashes a null voltage as 0 without throwing. This matches
            // Equals, where two null voltages count as equal.
            hash = (hash * factor) + EqualityComparer<NumericInputValue>.Default.GetHashCode(NumericInputStandardVoltageOfSupplySystem);
            hash = (hash * factor) + EqualityComparer<NumericInputValue>.Default.GetHashCode(NumericInputPermanentlyDivergentSupplyVoltage);
            hash = (hash * factor) + MainsPhases.GetHashCode();
            hash = (hash * factor) + Frequency.GetHashCode();
            return hash;
        }
    }
}

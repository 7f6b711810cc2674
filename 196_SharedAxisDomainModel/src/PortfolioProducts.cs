namespace Shared.Axis.DomainModel;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

/// <summary>
/// Every list is required at construction. The record's generated equality compares each list with
/// its own Equals, which for List&lt;T&gt; and arrays means reference identity.
/// </summary>
public sealed record PortfolioProducts
{
    /// <summary>
    /// Gets gearbox options.
    /// </summary>
    public required IReadOnlyList<PossibleOption> GearboxOptions { get; init; }

    /// <summary>
    /// Gets motor options.
    /// </summary>
    public required IReadOnlyList<PossibleOption> MotorOptions { get; init; }

    /// <summary>
    /// Gets frequency converter options.
    /// </summary>
    public required IReadOnlyList<PossibleOption> FreqConvOptions { get; init; }

    /// <summary>
    /// Gets motor frequency converter combinations.
    /// </summary>
    public required IReadOnlyList<MotorFreqConvSeriesCombination> MotorFreqConvCombinations { get; init; }

    /// <summary>
    /// Gets motor gearbox combinations.
    /// </summary>
    public required IReadOnlyList<MotorGearboxSeriesCombination> MotorGearboxCombinations { get; init; }

}

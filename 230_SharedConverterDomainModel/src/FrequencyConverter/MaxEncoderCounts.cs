/*
 * Immutable record of encoder count limits and a DriveCliq encoder flag; object initializers must
 * set all four values.
 */
using System.Diagnostics.CodeAnalysis;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public sealed record MaxEncoderCounts
{
    public required int EncoderCount { get; init; }

    public required int EncoderCountDQ { get; init; }

    public required int EncoderPerAxis { get; init; }

    public required bool DriveCliqEncoderAllowed { get; init; }
}

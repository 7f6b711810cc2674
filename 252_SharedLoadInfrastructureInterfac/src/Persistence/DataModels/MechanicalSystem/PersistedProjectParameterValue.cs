/*
 * Immutable named parameter value; all three properties are required, so Value must be set
 * explicitly even when it is null.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;

public sealed record PersistedProjectParameterValue
{
    public required string Name { get; init; }

    public required double? Value { get; init; }

    public required byte SigDigit { get; init; }
}

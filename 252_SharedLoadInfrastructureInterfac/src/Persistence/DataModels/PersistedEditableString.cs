/*
 * Stores a string value with a required flag marking it editable.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;

public sealed record PersistedEditableString
{
    public required bool IsEditable { get; init; }

    public required string Value { get; init; }
}

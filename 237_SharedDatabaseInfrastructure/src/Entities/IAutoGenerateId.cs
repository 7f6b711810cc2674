namespace Shared.Database.Infrastructure.Entities;

/// <summary>
/// Represents an entity with an auto-generated Id (e.g., database identity columns)
/// </summary>
public interface IAutoGenerateId
{
    /// <summary>
    /// The database assigns this value on insert, so new entities leave it unset.
    /// </summary>
    int Id { get; set; }
}

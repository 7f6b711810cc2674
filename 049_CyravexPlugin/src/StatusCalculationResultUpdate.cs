/*
 * Immutable record pairing a calculation's result with its required Guid, optionally naming an
 * object and module.
 */
using System.Diagnostics.Contracts;

namespace Cyravex.Plugin;

[PublicAPI]
public record StatusCalculationResultUpdate
{
    /// <summary>
    ///     Id of Object
    /// </summary>
    public string? ObjectId { get; init; }
    
    public ProgramModule? Module { get; init; }

    /// <summary>
    /// Both required members must be set in every initializer, or compilation fails.
    /// </summary>
    public required Guid CalculationId { get; init; }
    
    public required CalculationResult Result { get; init; }
}

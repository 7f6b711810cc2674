using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Connection;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;

/// <summary>
///     Represents the result of a Single item of <see cref="IConnectionValidationStep" />
/// </summary>
public record ConnectionValidationPipeResult
{
    /// <inheritdoc />
    public ConnectionValidationPipeResult() => Flags = new();

    /// <summary>
    ///     Represents the resulting flags of the validation pipe
    /// </summary>
    public ConnectionValidationFlags Flags { get; init; }
}

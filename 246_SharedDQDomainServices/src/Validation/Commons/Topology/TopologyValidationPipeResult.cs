using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.Commons.Topology;

/// <summary>
///     Represents the result of the topology validation pipe
/// </summary>
public record TopologyValidationPipeResult
{
    /// <summary>
    ///     Creates a new instance of <see cref="TopologyValidationPipeResult" />
    /// </summary>
    /// <param name="validationFlags"></param>
    /// <param name="validationValues"></param>
    public TopologyValidationPipeResult(ValidationFlags validationFlags, ValidationValues validationValues)
    {
        // Arguments are stored without null checks; only the parameterless constructor guarantees
        // non-null flags and values, by passing fresh instances.
        ValidationFlags = validationFlags;
        // Both properties are init-only, so a changed result has to be built with a
        // with-expression.
        ValidationValues = validationValues;
    }

    /// <inheritdoc />
    public TopologyValidationPipeResult()
        : this(new()
            , new())
    {
    }

    /// <summary>
    ///     The resulting flags of the validation
    /// </summary>
    public ValidationFlags ValidationFlags { get; init; }

    /// <summary>
    ///     The resulting values of the validation
    /// </summary>
    public ValidationValues ValidationValues { get; init; }
}

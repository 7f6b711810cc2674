/*
 * Shared pipeline base for connection validators, mapping ConnectionValidationPipeInput to
 * ConnectionValidationPipeResult; it adds no members.
 */
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;

public abstract class ConnectionValidatorPipeBase : Pipeline<ConnectionValidationPipeInput,
    ConnectionValidationPipeResult>
{
}

/*
 * Pipeline step that sets NoCable on the result when the connection lists no articles, passing
 * prevResult through unchanged for null input.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;
public sealed class CheckCableExistence : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult>
{
    protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult)
    {
        if (input == null! || input.Connection == null!)
        {
            return prevResult;
        }

        // `is not true` treats a null Articles list the same as an empty one.
        prevResult.Flags.NoCable = input.Connection.Articles?.Any() is not true;
        return prevResult;
    }
}

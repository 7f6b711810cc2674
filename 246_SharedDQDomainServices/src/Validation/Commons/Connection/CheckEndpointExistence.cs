/*
 * Pipeline step that marks a connection as missing an endpoint when either its module-end or
 * motor-end device is absent.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Validation.Commons.Connection;
public sealed class CheckEndpointExistence : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult>
{
    protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult)
    {
        if (input == null! || input.Connection == null!)
        {
            return prevResult;
        }

        prevResult.Flags.MissingEndpoint = input.Connection.ModuleEndDevice is null || input.Connection.MotorEndDevice is null;
        return prevResult;
    }

    /// <summary>
    /// Handling is reported complete exactly when MissingEndpoint is true, so a connection with
    /// both devices present continues through the pipeline.
    /// </summary>
    protected override bool IsHandlingCompleted(ConnectionValidationPipeResult result) => result.Flags.MissingEndpoint;
}

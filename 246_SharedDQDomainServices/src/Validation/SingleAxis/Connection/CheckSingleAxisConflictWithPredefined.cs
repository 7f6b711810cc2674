using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Connection;
using System.Diagnostics.CodeAnalysis;

namespace Shared.DQ.DomainServices.Validation.SingleAxis.Connection;

public sealed class CheckSingleAxisConflictWithPredefined(IEnumerable<DriveCliqConnection> connections) : PipeBase<ConnectionValidationPipeInput, ConnectionValidationPipeResult>
{
    /// <summary>
    /// This set is also searched for the predefined connections that may conflict.
    /// </summary>
    public IEnumerable<DriveCliqConnection> Connections { get; } = connections;

    protected override ConnectionValidationPipeResult HandleRequest(ConnectionValidationPipeInput input, ConnectionValidationPipeResult prevResult)
    {
        if (CheckInput(input) is false)
        {
            return prevResult;
        }

        var connectionToCheck = input.Connection;

        if (connectionToCheck.IsPredefined)
        {
            // Will be checked on the predefined connection itself
            return prevResult;
        }

        // When Axis / Hub, Drive / Hub, TM Modul is used twice in predefined configs,
        // DriveObjects (Axis / Drive) or Hubs can appear multiple times in the topology.
        // In that case multiple predefined connections with same Defined ports / IDs can exist.
        if ((Connections.Where(c => c.IsPredefined)).Any(c =>
                (c.ModuleEndDevice == connectionToCheck.ModuleEndDevice && c.ModuleEndPort == connectionToCheck.ModuleEndPort) ||
                (c.MotorEndDevice == connectionToCheck.MotorEndDevice && c.MotorEndPort == connectionToCheck.MotorEndPort)
            ))
        {
            // The flag is only ever set here and never cleared, so an earlier true value survives.
            prevResult.Flags.ConflictWithPredefined = true;
        }

        return prevResult;
    }

    private static bool CheckInput([NotNullWhen(true)] ConnectionValidationPipeInput? input)
    {
        return input is not null
               && input.Connection is not null; // Reason of wrong connection parameters will be checked in another rule
    }
}

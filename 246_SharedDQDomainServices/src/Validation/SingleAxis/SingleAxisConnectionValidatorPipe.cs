/*
 * Assembles the connection validation chain for single-axis main control units: six checks, two of
 * which share the DriveCliq database adapter, plus a predefined-conflict check that receives the
 * full connection collection so each connection can be compared with the predefined ones.
 */
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Validation.Commons.Connection;
using Shared.DQ.DomainServices.Validation.SingleAxis.Connection;

namespace Shared.DQ.DomainServices.Validation.SingleAxis;

public sealed class SingleAxisConnectionValidatorPipe : ConnectionValidatorPipeBase
{
    public SingleAxisConnectionValidatorPipe(IDBAdapterForDriveCliq driveCliqDbAdapter, IEnumerable<DriveCliqConnection> connections)
    {
        Pipes(
            new CheckCableExistence(),
            new CheckCableLength(driveCliqDbAdapter),
            new CheckEndpointExistence(),
            new CheckSingleAxisVsmTarget(),
            new CheckSockets(driveCliqDbAdapter),
            new CheckSingleAxisConflictWithPredefined(connections)
        );
    }
}

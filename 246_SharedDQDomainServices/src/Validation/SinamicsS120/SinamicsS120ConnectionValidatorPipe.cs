/*
 * Assembles the connection validation chain used for S120-family main control units: the
 * constructor hands eight connection checks to the base class through Pipes, and the checks for
 * sockets, cable length and effective cable length share the injected DriveCliq database adapter.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Validation.Commons.Connection;
using Shared.DQ.DomainServices.Validation.SinamicsS120.Connection;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120;

public sealed class SinamicsS120ConnectionValidatorPipe : ConnectionValidatorPipeBase
{
    public SinamicsS120ConnectionValidatorPipe(IDBAdapterForDriveCliq driveCliqDbAdapter)
    {
        Pipes(
            new CheckCableExistence(),
            new CheckEndpointExistence(),
            new CheckPortExistence(),
            new CheckSockets(driveCliqDbAdapter),
            new CheckCableLength(driveCliqDbAdapter),
            new CheckVsmTarget(),
            new CheckEffectiveCableLength(driveCliqDbAdapter),
            new CheckChassisLineModuleTarget()
        );
    }
}

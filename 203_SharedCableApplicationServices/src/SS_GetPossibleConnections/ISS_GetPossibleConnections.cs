using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleConnections
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetPossibleConnections : IServiceBase<GetPossibleConnectionsInput, GetPossibleConnectionsResult>
    {
    }
}

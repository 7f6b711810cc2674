using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.VS_ValidateCableConnections
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface IVS_ValidateCableConnections : IServiceBase<ValidateCableConnectionsInput, ValidateCableConnectionsResult>
    {
    }
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetSignalConnSignalCheckDetails : IServiceBase<GetSignalConnSignalCheckDetailsInput, GetSignalConnSignalCheckDetailsResult>
    {
    }
}

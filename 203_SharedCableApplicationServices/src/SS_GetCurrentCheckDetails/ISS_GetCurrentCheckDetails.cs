using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetCurrentCheckDetails : IServiceBase<GetCurrentCheckDetailsInput, GetCurrentCheckDetailsResult>
    {
    }
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetPowerConnectionLengthCheckDetails : IServiceBase<GetPowerConnectionLengthCheckDetailsInput, GetPowerConnectionLengthCheckDetailsResult>
    {
    }
}

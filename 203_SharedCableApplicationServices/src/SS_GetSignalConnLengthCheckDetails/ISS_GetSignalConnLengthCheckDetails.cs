using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetSignalConnLengthCheckDetails : IServiceBase<GetSignalConnLengthCheckDetailsInput, GetSignalConnLengthCheckDetailsResult>
    {
    }
}

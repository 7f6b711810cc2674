using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetSignalCables
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetSignalCables : IServiceBase<GetSignalCablesInput, GetSignalCablesResult>
    {
    }
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetAddPowerCables
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetAddPowerCables : IServiceBase<GetAddPowerCablesInput, GetAddPowerCablesResult>
    {
    }
}

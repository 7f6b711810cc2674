using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetBasicPowerCables
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetBasicPowerCables : IServiceBase<GetBasicPowerCablesInput, GetBasicPowerCablesResult>
    {
    }
}

using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetPossiblePowerConnectionVariants : IServiceBase<GetPossiblePowerConnectionVariantsInput, GetPossiblePowerConnectionVariantsResult>
    {
    }
}

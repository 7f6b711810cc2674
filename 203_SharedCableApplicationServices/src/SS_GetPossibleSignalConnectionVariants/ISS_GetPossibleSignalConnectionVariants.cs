using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetPossibleSignalConnectionVariants : IServiceBase<GetPossibleSignalConnectionVariantsInput, GetPossibleSignalConnectionVariantsResult>
    {
    }
}

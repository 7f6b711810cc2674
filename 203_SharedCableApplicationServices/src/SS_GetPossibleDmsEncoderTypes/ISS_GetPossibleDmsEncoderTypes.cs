using Shared.Common.ApplicationServices.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes
{
    /// <summary>
    /// Binds the service to its input and result types.
    /// </summary>
    public interface ISS_GetPossibleDmsEncoderTypes : IServiceBase<GetPossibleDmsEncoderTypesInput, GetPossibleDmsEncoderTypesResult>
    {
    }
}

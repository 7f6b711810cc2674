using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement
{
    /// <summary>
    /// Service contract of <see cref="SS_GetDcLinkArrangement"/>, by which callers resolve it.
    /// </summary>
    public interface ISS_GetDcLinkArrangement : IServiceBase<GetDcLinkArrangementInput, GetDcLinkArrangementResult>
    { }
}

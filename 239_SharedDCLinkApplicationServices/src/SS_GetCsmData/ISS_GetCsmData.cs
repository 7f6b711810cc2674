using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetCsmData
{
    /// <summary>
    /// Service contract of <see cref="SS_GetCsmData"/>, by which callers resolve it.
    /// </summary>
    public interface ISS_GetCsmData : IServiceBase<GetCsmDataInput, GetCsmDataResult>
    { }
}

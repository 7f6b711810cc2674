using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetPowerGroupData
{
    /// <summary>
    /// Service contract of <see cref="SS_GetPowerGroupData"/>, by which callers resolve it.
    /// </summary>
    public interface ISS_GetPowerGroupData : IServiceBase<GetPowerGroupDataInput, GetPowerGroupDataResult>
    { }
}

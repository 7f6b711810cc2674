using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.VS_CalculatePowerData
{
    /// <summary>
    /// Service contract of <see cref="VS_CalculatePowerData"/>, by which callers resolve it.
    /// </summary>
    public interface IVS_CalculatePowerData : IServiceBase<CalculatePowerDataInput, CalculatePowerDataResult>
    { }
}

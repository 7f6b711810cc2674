using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability
{
    /// <summary>
    /// Service contract of <see cref="VS_ValidateDcLinkPowerSuitability"/>, by which callers resolve it.
    /// </summary>
    public interface IVS_ValidateDcLinkPowerSuitability : IServiceBase<ValidateDcLinkPowerSuitabilityInput, ValidateDcLinkPowerSuitabilityResult>
    { }
}

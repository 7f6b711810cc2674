using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData
{
    /// <summary>
    /// Service contract of <see cref="SS_GetBrakingResistorConfigData"/>, by which callers resolve it.
    /// </summary>
    public interface ISS_GetBrakingResistorConfigData : IServiceBase<GetBrakingResistorConfigDataInput, GetBrakingResistorConfigDataResult>
    { }
}

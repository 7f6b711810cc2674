using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData
{
    /// <summary>
    /// Service contract of <see cref="SS_GetBrakingModuleCatalogData"/>, by which callers resolve it.
    /// </summary>
    public interface ISS_GetBrakingModuleCatalogData : IServiceBase<GetBrakingModuleCatalogDataInput, GetBrakingModuleCatalogDataResult>
    { }
}

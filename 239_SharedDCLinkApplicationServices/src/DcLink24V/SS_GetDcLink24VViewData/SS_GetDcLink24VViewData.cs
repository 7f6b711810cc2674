/*
 * Publishes the view data job as a service, passing the injected job, low task priority and a
 * request cache size of five to the base.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DCLink.DomainServices.Arrangement;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;

public sealed class SS_GetDcLink24VViewData : ServiceBaseEx<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>
{
    /// <summary>
    /// The constant is private, so changing it affects only this service.
    /// </summary>
    private const int RequestCacheSize = 5;

    public SS_GetDcLink24VViewData(
        IServiceJobEx<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult> serviceJob,
        IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.Low, RequestCacheSize) { }
}

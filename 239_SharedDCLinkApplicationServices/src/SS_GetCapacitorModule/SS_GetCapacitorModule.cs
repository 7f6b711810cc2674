/*
 * Exposes the capacitor module job as a service. The base class receives the injected job, the
 * infrastructure, High priority and a request cache size of 1.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.DCLink.ApplicationServices.SS_GetCapacitorModule
{
    /// <summary>
    /// Service for getting capacitor module.
    /// </summary>
    public class SS_GetCapacitorModule : ServiceBaseEx<GetCapacitorModuleInput, GetCapacitorModuleResult>
    {
        private const int MaxRequestCacheSize = 1;

        /// <inheritdoc />
        public SS_GetCapacitorModule(IServiceJobEx<GetCapacitorModuleInput, GetCapacitorModuleResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestCacheSize)
        {
        }
    }
}

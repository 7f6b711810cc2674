/*
 * Registers the discretized-load calculation as a service. The injected job does the work, and the
 * base class gets normal task priority and the limit of 10 held in MaxRequestCacheSize.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad
{
    public sealed class SS_CalculateDiscretizedLoad : ServiceBaseEx<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>
    {
        private const int MaxRequestCacheSize = 10;

        public SS_CalculateDiscretizedLoad(IServiceJobEx<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, 
            serviceInfrastructure, TaskPriority.Normal, MaxRequestCacheSize)
        {
        }
    }
}

/*
 * Exposes the constant-load recalculation as a service whose injected job completes power or
 * torque from speed. The base class gets normal task priority and the limit of 5 held in
 * MaxRequestTableSize.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Load.DomainServices.LoadCycle;

namespace Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad
{
    public class SS_RecalculateConstantLoad : ServiceBaseEx<RecalculateConstantLoadInput, RecalculateConstantLoadResult>
    {
        private const int MaxRequestTableSize = 5;

        public SS_RecalculateConstantLoad(IServiceJobEx<RecalculateConstantLoadInput, RecalculateConstantLoadResult> serviceJob, IServiceInfrastructure serviceInfrastructure) 
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}

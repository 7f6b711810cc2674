/*
 * Wires the application-requirements job into the shared service base with normal task priority
 * and a MaxRequestTableSize of five. The base class does all the handling; this class adds no
 * behaviour of its own.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetApplicationRequirements
{
    public class SS_GetApplicationRequirements : ServiceBaseEx<GetApplicationRequirementsInput, GetApplicationRequirementsResult>
    {
        private const int MaxRequestTableSize = 5;
        public SS_GetApplicationRequirements(IServiceJobEx<GetApplicationRequirementsInput, GetApplicationRequirementsResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}

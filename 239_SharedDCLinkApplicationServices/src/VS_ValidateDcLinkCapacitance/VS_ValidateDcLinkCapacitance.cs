/*
 * Exposes DC link capacitance validation as a scheduled service. The constructor passes the
 * injected job and infrastructure to ServiceBaseEx, together with normal task priority and a
 * request cache limit of five.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance
{
    public class VS_ValidateDcLinkCapacitance : ServiceBaseEx<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult>
    {
        private const uint MaxRequestCacheSize = 5;

        public VS_ValidateDcLinkCapacitance(IServiceJobEx<ValidateDcLinkCapacitanceInput, ValidateDcLinkCapacitanceResult> serviceJob,
                                             IServiceInfrastructure serviceInfrastructure) :
            base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestCacheSize)
        {
        }
    }
}

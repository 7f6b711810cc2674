/*
 * Exposes the default-factor job as a service, handing the injected job and infrastructure to
 * ServiceBaseEx with very high task priority and a request table size of five.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection
{
    public class SS_GetDefaultFactorsForSimpleSelection : ServiceBaseEx<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
    {
        /// <summary>
        /// Passed to the base constructor as its request table size together with
        /// TaskPriority.VeryHigh.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        public SS_GetDefaultFactorsForSimpleSelection(IServiceJobEx<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
        {
        }
    }
}

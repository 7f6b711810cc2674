using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter
{
    /// <summary>
    /// Thin service wrapper: the work is in the injected job, and the base class schedules it with
    /// immediate priority.
    /// </summary>
    public class SS_GetProductSeriesFilter : ServiceBaseEx<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
    {
        // Maximum number of request results that are stored in a dictionary within the
        // generic service functionality to be able to distribute the calculation result
        // among the waiting services.
        // This is a maintenance parameter of this service which can be adjusted depending
        // on the service's requirements.
        private const int MaxRequestTableSize = 5;

        public SS_GetProductSeriesFilter(IServiceJobEx<GetProductSeriesFilterInput, GetProductSeriesFilterResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
        {
        }
    }
}

/*
 * Exposes the product-series filter as a service by passing the injected job and infrastructure to
 * ServiceBaseEx, with low task priority and a request table size of 5.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter
{
    public class SS_GetProductSeriesFilter : Shared.Common.ApplicationServices.Commons.ServiceBaseEx.ServiceBaseEx<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
    {
        public SS_GetProductSeriesFilter(Shared.Common.ApplicationServices.Commons.ServiceBaseEx.IServiceJobEx<GetProductSeriesFilterInput, GetProductSeriesFilterResult> serviceJob, IServiceInfrastructure serviceInfrastructure, IDBAdapterForMotors dbAdapterForMotors) : base(serviceJob, serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }

        /// <summary>
        /// Being a const, it can be used in the base constructor call even though it is declared
        /// after the constructor.
        /// </summary>
        private const int MaxRequestTableSize = 5;
    }
}

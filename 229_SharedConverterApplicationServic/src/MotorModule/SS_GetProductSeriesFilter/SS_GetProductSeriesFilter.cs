using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter
{
    /// <summary>
    /// SS_GetProductSeriesFilter
    /// </summary>
    public class SS_GetProductSeriesFilter : ServiceBaseEx<GetProductSeriesFilterInput, GetProductSeriesFilterResult>
    {
        /// <summary>
        /// Max tables for BlockSize in IServiceExecuter
        /// </summary>
        private const int MaxRequestTableSize = 5;

        /// <summary>
        /// Creates a new instance of <see cref="SS_GetProductSeriesFilter"/>
        /// </summary>
        /// <param name="serviceJob"></param>
        /// <param name="serviceInfrastructure"></param>
        public SS_GetProductSeriesFilter(IServiceJobEx<GetProductSeriesFilterInput, GetProductSeriesFilterResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }
    }
}

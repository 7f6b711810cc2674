/*
 * Exposes the order number search through the shared service base, which runs the injected job at
 * very low task priority with a request table size of 50.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber
{
    public class SS_FindFreqConvByOrderNumber
        : ServiceBaseEx<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult>
    {
        /// <summary>
        /// Passed to the base constructor as its request table size.
        /// </summary>
        private const int MaxRequestTableSize = 50;

        public SS_FindFreqConvByOrderNumber(
            IServiceJobEx<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}

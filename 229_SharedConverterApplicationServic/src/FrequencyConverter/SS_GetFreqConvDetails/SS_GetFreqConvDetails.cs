/*
 * Service for frequency converter details that hands the job it receives to ServiceBaseEx, which
 * runs it at very high priority with a request table of at most 50 entries.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails
{
    public class SS_GetFreqConvDetails : ServiceBaseEx<GetFreqConvDetailsInput, GetFreqConvDetailsResult>
    {
        private const uint MaxRequestTableSize = 50;

        public SS_GetFreqConvDetails(IServiceJobEx<GetFreqConvDetailsInput, GetFreqConvDetailsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) :
            base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
        {
        }
    }
}

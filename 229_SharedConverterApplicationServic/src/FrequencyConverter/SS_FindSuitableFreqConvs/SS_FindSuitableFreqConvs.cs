/*
 * Exposes the suitable converter search through the shared service base, which runs the injected
 * job for this input and result type at very low task priority.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations;
using System;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs
{
    public class SS_FindSuitableFreqConvs
        : ServiceBaseEx<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult>
    {
        // the request tables of BT/IN search is big
        private const int MaxRequestTableSize = 5;

        public SS_FindSuitableFreqConvs(
            IServiceJobEx<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.VeryLow, MaxRequestTableSize)
        {
        }
    }
}

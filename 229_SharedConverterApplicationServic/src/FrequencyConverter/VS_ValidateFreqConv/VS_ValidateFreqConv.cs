/*
 * Registers the frequency converter validation job as a service and passes it to the shared
 * service base with high task priority and a request table size of 25. It adds no logic of its own
 * beyond that base call.
 */
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
namespace Shared.Converter.ApplicationServices.FrequencyConverter.VS_ValidateFreqConv;

public class VS_ValidateFreqConv : ServiceBaseEx<ValidateFreqConvInput, ValidateFreqConvResult>
{
    private const int MaxRequestTableSize = 25;

    public VS_ValidateFreqConv(IServiceJobEx<ValidateFreqConvInput, ValidateFreqConvResult> serviceJob, IServiceInfrastructure serviceInfrastructure) 
        : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
    {
    }
}

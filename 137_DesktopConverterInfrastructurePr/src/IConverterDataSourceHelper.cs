/*
 * Declares the lookups that converter print data sources use. Given an axis, a converter or a
 * product together with the print inputs, they return frequency converter and motor module details
 * and the product images of frequency converters, motor modules and line modules. The motor module
 * lookup also needs the CPU pulse frequency limit.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.DomainModel;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

public interface IConverterDataSourceHelper
{
    GetFreqConvDetailsResult GetFreqConvDetails(IReadOnlyAxis axis, IReadOnlyConverter converter, ConverterDataInputs converterDataInputs);

    GetMotorModuleDetailsResult GetMoMoDetails(IReadOnlyAxis axis, ConverterDataInputs converterDataInputs, Shared.Converter.DomainServices.Interfaces.Common.ICpuPulseFrequencyLimitForConverter maxPulseFrequencyFromCpu);

    byte[] GetProductImageForFreqConv(IReadOnlyProduct product);

    byte[] GetProductImageForMotorModule(IReadOnlyProduct product);

    byte[] GetProductImageForLineModule(IReadOnlyProduct product);
}

/*
 * Factory contract that builds a converter dimensioning calculator for an axis. It offers a plain
 * variant and a ramp-up variant, and the ramp-up variant can optionally take explicit ramp-up
 * converter input data.
 */
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IConverterDimensioningCalculatorFactory
{
    IConverterDimensioningCalculator Create(string axisId);

    IConverterDimensioningCalculator CreateForRampUp(string axisId);

    IConverterDimensioningCalculator CreateForRampUp(string axisId, RampUpConverterInputData converterInputData);
}

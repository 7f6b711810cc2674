/*
 * Factory contract that returns the CPU pulse-frequency limit object for the converter of a given
 * axis.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ICpuPulseFrequencyLimitForConverterFactory
{
    ICpuPulseFrequencyLimitForConverter GetCpuPulseFrequencyLimitForConverter(string axisId);
}

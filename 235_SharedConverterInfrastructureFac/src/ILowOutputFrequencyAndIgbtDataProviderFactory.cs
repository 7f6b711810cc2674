/*
 * Factory contract that creates the low output frequency and IGBT data provider for one axis.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface ILowOutputFrequencyAndIgbtDataProviderFactory
{
    ILowOutputFrequencyAndIgbtDataProvider Create(string axisId);
}

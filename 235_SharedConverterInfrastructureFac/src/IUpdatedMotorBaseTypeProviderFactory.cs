/*
 * Factory contract that creates an updated motor base-type provider from an axis id, an fcSeriesId
 * integer and a converter data provider.
 */
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IUpdatedMotorBaseTypeProviderFactory
{
    Shared.Converter.DomainServices.Interfaces.IUpdatedMotorBaseTypeProvider Create(string axisId, int fcSeriesId, IConverterDataProvider converterDataProvider);
}

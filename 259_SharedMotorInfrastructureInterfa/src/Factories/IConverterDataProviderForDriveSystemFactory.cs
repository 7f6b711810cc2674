/*
 * Declares a per-axis factory creating converter data providers for drive system axes.
 */
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IConverterDataProviderForDriveSystemFactory
{
    IConverterDataProvider CreateConverterDataProvider(string axisId);
}

/*
 * Factory contract that returns a portfolio selection settings provider for an axis id. One method
 * serves frequency converters and the other serves motor modules, so callers pick the method that
 * matches the device kind.
 */
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.MotorModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IPortfolioSelectionSettingsProviderFactory
{
    IFreqConvPortfolioSelectionSettingsProvider GetFreqConvPortfolioSelectionSettingsProvider(string axisId);

    IMotorModulePortfolioSelectionSettingsProvider GetMotorModulePortfolioSelectionSettingsProvider(string axisId);
}

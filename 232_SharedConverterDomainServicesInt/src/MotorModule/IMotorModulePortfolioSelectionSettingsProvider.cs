/*
 * Creates motor module portfolio selection settings; the provider itself can be cloned through
 * ICloneable.
 */
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.MotorModule;

namespace Shared.Converter.DomainServices.Interfaces.MotorModule;

public interface IMotorModulePortfolioSelectionSettingsProvider :ICloneable<IMotorModulePortfolioSelectionSettingsProvider>
{
    MotorModulePortfolioSelectionSettings Create();
}

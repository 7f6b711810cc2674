/*
 * Supplies motor-module portfolio selection settings for the axis identified by a string ID.
 */
using Shared.Converter.DomainModel.MotorModule;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;

public interface IMotorModulePortfolioSelectionSettingsProvider
{
    MotorModulePortfolioSelectionSettings GetPortfolioSelectionSettings(string axisId);
}

using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Axis data for motor module sizing: the axis' motor module portfolio selection settings.
/// </summary>
public interface IAxisDataForMM : IAxisDataForConverters
{
    new MotorModulePortfolioSelectionSettings GetPortfolioSelectionSettings();
}

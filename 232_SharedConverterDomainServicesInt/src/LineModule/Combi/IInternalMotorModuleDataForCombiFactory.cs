using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

/// <summary>
/// Motor module Data for the use in line module combi
/// </summary>
public interface IInternalMotorModuleDataForCombiFactory
{
    /// <summary>
    /// Builds a motor module data instance bound to the order number, series, control unit
    /// generation and portfolio settings supplied.
    /// </summary>
    IMotorModuleData GetInternalMotorModuleData(string orderNumber, ControlUnitGeneration controlUnitGeneration, int seriesId,
        MotorModulePortfolioSelectionSettings portfolioSelectionSettings);
}

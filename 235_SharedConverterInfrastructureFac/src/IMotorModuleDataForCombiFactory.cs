using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.DomainModel.MotorModule;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorModuleDataForCombiFactory
{
    /// <summary>
    /// Get MoMo DTO for configuration check with another ordering number. Method is prepared for catalog information within the future.
    /// </summary>
    IMotorModuleData GetMotorModuleData(
        string axisId,
        string orderNumber,
        int? seriesId,
        IOrderNumbers orderNumbers,
        MotorModulePortfolioSelectionSettings portfolioSelectionSettings);

    /// <summary>
    /// Get MoMo DTO for configuration check with other portfolio selection.
    /// </summary>
    IMotorModuleData GetMotorModuleData(string axisId, MotorModulePortfolioSelectionSettings portfolioSelectionSettings);
}

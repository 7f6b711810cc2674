/*
 * Gives axis data for motor modules, built from and returning motor-module portfolio selection
 * settings.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisDataForMM : AxisData, IAxisDataForMM
{
    public AxisDataForMM( MotorModulePortfolioSelectionSettings portfolioSelectionSettings )
        : base( portfolioSelectionSettings )
    {
    }

    public new MotorModulePortfolioSelectionSettings GetPortfolioSelectionSettings()
    {
        // The `as` cast yields null rather than throwing if the base returns settings of another
        // type.
        return base.GetPortfolioSelectionSettings() as MotorModulePortfolioSelectionSettings;
    }
}

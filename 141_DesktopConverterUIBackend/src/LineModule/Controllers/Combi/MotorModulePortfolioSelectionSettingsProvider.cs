/*
 * Supplies motor module portfolio selection settings for an axis, based on the axis's motor-module
 * data. When the axis portfolio already names the Smart line module, those settings are returned
 * unchanged. Otherwise the portfolio selection data is set to Smart and sent to the combinations
 * service. The settings are then rebuilt with the distinct series ids from the returned frequency
 * converter options.
 */
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi
{
    public class MotorModulePortfolioSelectionSettingsProvider: IMotorModulePortfolioSelectionSettingsProvider
    {
        private readonly IProject _project;
        private readonly IAxisDataForMMFactory _axisDataForMmFactory;
        private readonly ICombinationsServiceCaller _combinationsServiceCaller;

        public MotorModulePortfolioSelectionSettingsProvider(IProject project, IAxisDataForMMFactory axisDataForMmFactory, ICombinationsServiceCaller combinationsServiceCaller)
        {
            _project = project;
            _axisDataForMmFactory = axisDataForMmFactory;
            _combinationsServiceCaller  = combinationsServiceCaller;
        }

        public MotorModulePortfolioSelectionSettings GetPortfolioSelectionSettings(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            var axisDataForMm = _axisDataForMmFactory.GetAxisDataForMotorModules(axis.Id);
            var portfolioSelectionData = axis.GetPortfolioSelectionData();
            var portfolioSelectionSettings = axisDataForMm.GetPortfolioSelectionSettings();
            if (portfolioSelectionData.LineModule == Shared.Common.DomainModel.Commons.Enums.LineModule.Smart)
            {
                return portfolioSelectionSettings;
            }
            // The service request is made as if the line module were Smart, by changing the object
            // returned from GetPortfolioSelectionData.
            portfolioSelectionData.LineModule = Shared.Common.DomainModel.Commons.Enums.LineModule.Smart;
            // SelectMany flattens the series ids of every option, and Distinct drops repeats in
            // first-seen order. For example, options with ids {A,B} and {B,C} give [A,B,C].
            var seriesIds = _combinationsServiceCaller.CallCombinationsService(portfolioSelectionData).FreqConvOptions
                .SelectMany(fc => fc.SeriesIds).Distinct().ToList();
            // Every other setting is copied from the original; only the series ids are replaced.
            return new MotorModulePortfolioSelectionSettings(portfolioSelectionSettings.MotorSolution, portfolioSelectionSettings.SupplyVoltage, portfolioSelectionSettings.AmbientConditions, portfolioSelectionSettings.ConverterVoltageData, seriesIds,  portfolioSelectionSettings.SpeedControlMode ,portfolioSelectionSettings.DcLinkVoltage);
        }
    }
}

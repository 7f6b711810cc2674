using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Converter.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleData4OrderList;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Shared.Common.ApplicationServices.Commons;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Produces the order list article text for an axis's motor module, in the translated language
    /// and using units from the globalization service. The public method reads the motor module
    /// order number and CU generation from the axis. It queries the order list data service
    /// synchronously. It then formats the result, logging the final text when a logger is supplied.
    /// </summary>
    public class MotorModuleArticleDescriptionFactory : IMotorModuleArticleDescriptionFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly ISS_GetMotorModuleData4OrderList _getMotorModuleData4OrderList;
        private readonly IFormatHelper _formatHelper;
        private readonly IUnitGlobalization _unitGlobalization;

        public MotorModuleArticleDescriptionFactory(IReadOnlyProject project, ISS_GetMotorModuleData4OrderList getMotorModuleData4OrderList, IFormatHelper formatHelper, IUnitGlobalization unitGlobalization)
        {
            _project = project;
            _getMotorModuleData4OrderList = getMotorModuleData4OrderList;
            _formatHelper = formatHelper;
            _unitGlobalization = unitGlobalization;
        }

        /// <summary>
        /// Returns an empty string without logging when the project has no axis with this id.
        /// </summary>
        public string GetArticleDescription4MotorModule(string axisId, ISizerLogger sizerLogger)
        {
            var axis = _project.GetAxis(axisId);
            if (axis == null)
            {
                return string.Empty;
            }
            // The axis's motor module is dereferenced without a null check, so an axis without one
            // throws here.
            var orderNumber = axis.GetMotorModule().GetSelectedBaseTypeOrderNumber();
            var cuGeneration = axis.GetCuGeneration();
            var input = new GetMotorModuleData4OrderListInput(orderNumber, cuGeneration);
            var getMotorModuleData4OrderListResult = _getMotorModuleData4OrderList.RequestSync(input);
            return GetArticleDescription4MotorModule(getMotorModuleData4OrderListResult, sizerLogger);
        }

        /// <summary>
        /// Returns an empty string for an invalid result and a translated "not available" text when
        /// the product is missing from the database. Otherwise it returns four comma-separated
        /// parts: series, load type, series description and rated power.
        /// </summary>
        private string GetArticleDescription4MotorModule(GetMotorModuleData4OrderListResult getMotorModuleData4OrderListResult, ISizerLogger sizerLogger)
        {
            string articleText;
            if (getMotorModuleData4OrderListResult.IsResultValid)
            {
                if (!getMotorModuleData4OrderListResult.IsAvailableInDb)
                {
                    articleText = _formatHelper.GetTranslatedText("ID_Product_Not_Available");
                }
                else
                {
                    var seriesName = _formatHelper.GetTranslatedText(getMotorModuleData4OrderListResult.Series);
                    var seriesDescription =
                        _formatHelper.GetTranslatedText(getMotorModuleData4OrderListResult.SeriesDescription);

                    // Rated power and load type default to empty strings, so a missing value
                    // leaves an empty slot rather than dropping it. For example, with neither
                    // value present the text reads "Series, , Description, ".
                    var ratedPower = "";
                    if (getMotorModuleData4OrderListResult.RatedPower != null)
                    {
                        ratedPower = _formatHelper.GetTranslatedText("ID_RatedPower");
                        // The raw power value is converted to the unit chosen by the globalization
                        // service, and that unit's name is translated. The segment becomes the
                        // translated label, the converted value and the translated unit, separated
                        // by spaces.
                        var (convertedRatedPowerValue, powerUnit) = _unitGlobalization.ConvertValueToOptimalUnit(getMotorModuleData4OrderListResult.RatedPower.Value, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power);
                        var powerTranslatedSegments = _formatHelper.GetTranslatedText(powerUnit);
                        ratedPower = $"{ratedPower} {convertedRatedPowerValue} {powerTranslatedSegments}";
                    }

                    var loadType = "";
                    if (getMotorModuleData4OrderListResult.LoadType != null)
                    {
                        // The load type enum is translated through its text id.
                        loadType = _formatHelper.GetTranslatedText(getMotorModuleData4OrderListResult.LoadType.Value.GetTextId());
                    }
                    articleText = $"{seriesName}, {loadType}, {seriesDescription}, {ratedPower}";
                }
            }
            else
            {
                articleText = "";
            }
            // Logs the outcome of all three branches, including the empty text for an invalid
            // result.
            LogIfNeeded(sizerLogger, $"ArticleText - {articleText}");
            return articleText;
        }

        /// <summary>
        /// A null logger is allowed and simply skips logging.
        /// </summary>
        private static void LogIfNeeded(ISizerLogger sizerLogger, string message)
        {
            if (sizerLogger != null)
                sizerLogger.Info(message);
        }
    }
}

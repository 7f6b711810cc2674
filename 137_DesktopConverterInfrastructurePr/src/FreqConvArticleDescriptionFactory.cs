/*
 * Produces a translated one-line article description for the frequency converter of an axis. The
 * public method looks up the axis, builds a config input for the current culture, asks the
 * order-list service for the converter's data, and hands the result to the private overload, which
 * assembles the text and logs it. An unknown axis yields an empty string without logging. An
 * invalid service result yields an empty string, and a product missing from the database yields a
 * translated "not available" text.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using JetBrains.Annotations;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    [UsedImplicitly]
    public class FreqConvArticleDescriptionFactory : IFreqConvArticleDescriptionFactory
    {    
        private readonly IReadOnlyProject _project;
        private readonly ISS_GetFreqConvData4OrderList _getFreqConvData4OrderList;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IFormatHelper _formatHelper;
        private readonly IUnitGlobalization _unitGlobalization;

        public FreqConvArticleDescriptionFactory(IReadOnlyProject project,
            ISS_GetFreqConvData4OrderList getFreqConvData4OrderList,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IFormatHelper formatHelper, IUnitGlobalization unitGlobalization)
        {
            _project = project;           
            _getFreqConvData4OrderList = getFreqConvData4OrderList;
            _formatHelper = formatHelper;
            _unitGlobalization = unitGlobalization;
            _configInputBuilderFactory = configInputBuilderFactory;
        }

        /// <summary>
        /// The axis must have a frequency converter when it exists, because GetFrequencyConverter()
        /// is dereferenced without a check.
        /// </summary>
        public string GetArticleDescription4FreqConv(string axisId, ISizerLogger sizerLogger)
        {
            var currentAxis = _project.GetAxis(axisId);
            // Returns before any service call or logging, so an unknown axis id is silent.
            if (currentAxis is null){return string.Empty;}
            var converterProductId = currentAxis.GetFrequencyConverter().GetSelectedProductId();
            var configInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(currentAxis.Id, null, _formatHelper.CurrentCulture);
            // If no config input is produced, the context and order numbers are passed to the
            // service as null.
            var configInput = configInputBuilder.CreateConfigInput();

            var getFreqConvData4OrderListInput = new GetFreqConvData4OrderListInput(converterProductId,
                                                                                     _formatHelper.CurrentCulture,
                                                                                     configInput?.ConfigContext,
                                                                                     configInput?.OrderNumbers);
            var getFreqConvData4OrderListResult = _getFreqConvData4OrderList.RequestSync(getFreqConvData4OrderListInput);
            return GetArticleDescription4FreqConv(getFreqConvData4OrderListResult, sizerLogger);
        }

        /// <summary>
        /// Builds "series, description[, frame size][, construction], power". For example, series
        /// "S", description "D", frame size "X", construction "C" and a rated power shown as "1.5
        /// kW" give "S, D, &lt;frame label&gt; X, &lt;C translated&gt;, &lt;power label&gt; 1.5
        /// kW". Without a rated power the text ends in ", ".
        /// </summary>
        private string GetArticleDescription4FreqConv(GetFreqConvData4OrderListResult getFreqConvData4OrderListResult, ISizerLogger sizerLogger)
        {
            
            string result;
            // An invalid result produces an empty string, but it is still logged below.
            if (getFreqConvData4OrderListResult.IsResultValid)
            {
                if (!getFreqConvData4OrderListResult.IsAvailableInDb)
                {
                    result = _formatHelper.GetTranslatedText("ID_Product_Not_Available");
                }
                else
                {
                    // Series and series description from the service are used as translation ids,
                    // not shown verbatim.
                    var seriesInfo = _formatHelper.GetTranslatedText(getFreqConvData4OrderListResult.Series);
                    var descriptionInfo = _formatHelper.GetTranslatedText(getFreqConvData4OrderListResult.SeriesDescription);

                    var typeOfConstruction = "";
                    // Unknown is left out; any other construction type is translated by its enum
                    // name.
                    if (getFreqConvData4OrderListResult.TypeOfConstruction != TypeOfConstruction.Unknown)
                    {
                        typeOfConstruction =
                            ", " + _formatHelper.GetTranslatedText(getFreqConvData4OrderListResult.TypeOfConstruction.ToString());
                    }

                    var powerInfo = "";

                    if (getFreqConvData4OrderListResult.RatedPower != null)
                    {
                        powerInfo = _formatHelper.GetTranslatedText("ID_RatedPower");
                        // The rated power is scaled to the unit chosen by the globalization
                        // service for the power group, and that unit id is then translated.
                        var (ratedPowerValue, ratedPowerValueUnit) = _unitGlobalization
                           .ConvertValueToOptimalUnit(getFreqConvData4OrderListResult.RatedPower.Value,
                                Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power);
                        var translatedPowerUnit = _formatHelper.GetTranslatedText(ratedPowerValueUnit);
                        powerInfo += " " + ratedPowerValue + " " + translatedPowerUnit;
                    }

                    var framesizeInfo = "";
                    // The frame size is shown verbatim after its translated label; a null or empty
                    // frame size leaves the part out.
                    if (!string.IsNullOrEmpty(getFreqConvData4OrderListResult.FrameSize))
                    {
                        framesizeInfo = ", " + _formatHelper.GetTranslatedText("ID_Framesize") + " " + getFreqConvData4OrderListResult.FrameSize;
                    }

                    result = seriesInfo + ", " + descriptionInfo + framesizeInfo + typeOfConstruction + ", " + powerInfo;
                }
            }
            else
            {
                result = "";
            }

            // Every composed text, including an empty one, is logged at info level when a logger
            // is supplied.
            LogIfNeeded(sizerLogger, "ArticleText - " + result);

            return result;
        }

        private static void LogIfNeeded(ISizerLogger sizerLogger, string message)
        {
            // A null logger means the caller does not want logging; the call is then skipped.
            sizerLogger?.Info(message);
        }

    }
}

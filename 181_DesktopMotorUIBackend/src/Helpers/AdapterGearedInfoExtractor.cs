/*
 * Turns gearbox-and-adapter data into one localized article text. Both interface implementations
 * share a single formatting path: a GearboxAndAdapterInfo is first copied into a
 * GetAdapterGearedMotorDataForOrderListResult and then formatted like any other result. The text
 * is a comma-separated run of translated labels and values, then a CRLF line break, then the
 * untranslated gearbox short description. Logging of the finished text depends on a feature
 * toggle.
 */
using Shared.Common.DomainModel.Commons;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Siemens.Sizer.Logging.Interfaces;
using static Desktop.Motor.UI.Backend.Helpers.MotorOrderListHelperCommonFunctions;

namespace Desktop.Motor.UI.Backend.Helpers
{
    public class AdapterGearedInfoExtractor :
        IAdapterGearedInfoExtractor<GetAdapterGearedMotorDataForOrderListResult>,
        IAdapterGearedInfoExtractor<GearboxAndAdapterInfo>
    {
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISizerLogger _sizerLogger;
        private readonly IFeatureToggleState _featureToggleState;

        public AdapterGearedInfoExtractor(ISizerGlobalization sizerGlobalization, ISizerLogging sizerLogging, IFeatureToggleState featureToggleState)
        {
            _sizerGlobalization = sizerGlobalization;
            // The logger is requested only when a logging source is supplied; otherwise
            // _sizerLogger stays null and is passed on to LogIfNeeded as null.
            _sizerLogger = sizerLogging?.GetLogger("AdapterGearedInfoExtractor");
            _featureToggleState = featureToggleState;
        }

        /// <summary>
        /// The result must not be null, because its properties are read without a null check.
        /// IsResultValid is not checked here, only IsAvailableInDb.
        /// </summary>
        public string ExtractInfo(GetAdapterGearedMotorDataForOrderListResult result)
        {
            // An unavailable product gets the translated not-available text instead of an article
            // text.
            if (!result.IsAvailableInDb)
            {
                return _sizerGlobalization.GetTranslatedText("ID_Product_Not_Available", true);
            }

            // The data values (series description, gearbox type, short type, adapter type) are run
            // through translation just like the fixed text IDs.
            var translatedSeriesName = _sizerGlobalization.GetTranslatedText(result.GearboxSeriesDescription, true);
            var translatedText = _sizerGlobalization.GetTranslatedText("ID_GearboxWithAdapter", true);
            var translatedGearboxType = _sizerGlobalization.GetTranslatedText(result.GearboxType, true);
            var translatedGearboxTypeShort = _sizerGlobalization.GetTranslatedText(result.GearboxTypeShort, true);
            var translatedGearboxRatio = _sizerGlobalization.GetTranslatedText("ID_GearboxRatio", true);
            // The ratio is formatted with 2 as the decimal-place argument and the current UI
            // culture, so the separator follows that culture.
            var gearboxRatio = GuiRelevant.Value2StringWithFixDecimalPlaces(result.GearboxRatio, 2, _sizerGlobalization.GetCurrentCulture());
            var translatedAdapter = _sizerGlobalization.GetTranslatedText("ID_Adapter", true);
            var translatedAdapterType = _sizerGlobalization.GetTranslatedText(result.AdapterType, true);

            // Build article text
            var text = translatedSeriesName + ", " + translatedText + ", " + translatedGearboxType + ", " + 
                       translatedGearboxTypeShort + ", " + translatedGearboxRatio + " " + gearboxRatio + ", " +
                       translatedAdapter + " " + translatedAdapterType + "\r\n" + result.GearboxShortDescription;

            // If there is no toggle object, this counts as disabled.
            if (_featureToggleState?.EnableArticleTextLogging ?? false)
            {
                LogIfNeeded(_sizerLogger, $"ArticleText - {text}");
            }

            return text;
        }
        public string ExtractInfo(GearboxAndAdapterInfo result)
        {
            // Going through the order-list result type keeps both overloads producing identical
            // text for identical data.
            return ExtractInfo(ConvertToOrderListResult(result));
        }
        private GetAdapterGearedMotorDataForOrderListResult ConvertToOrderListResult(GearboxAndAdapterInfo instance)
        {
            // The two literal true arguments are the same for every converted instance, so a
            // converted GearboxAndAdapterInfo never carries flag values of its own into
            // ExtractInfo.
            return new GetAdapterGearedMotorDataForOrderListResult(
                instance.GearboxType,
                instance.GearboxTypeShort,
                instance.GearboxRatio,
                instance.AdapterType,
                instance.GearboxShortDescription,
                instance.GearboxSeriesDescription,
                true,
                true
            );
        }
    }
}

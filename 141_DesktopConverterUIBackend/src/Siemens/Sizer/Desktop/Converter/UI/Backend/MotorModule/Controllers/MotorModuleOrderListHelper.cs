/*
 * Builds the display text for one order-list article of a motor module and picks the source by
 * article type. Primary products are looked up in the motor module database by their hyphen-free
 * order number and control unit generation. Their text is built from the translated series, load
 * type and series description, plus the rated power in its optimal power unit. Additional products
 * are found by asking the configuration service for the axis's configuration and matching the
 * order number against its secondary order numbers. Any other article type yields an empty string.
 */
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Converter.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers
{
    /// <summary>
    /// Helper class for OrderListController
    /// </summary>
    public class MotorModuleOrderListHelper
    {
        /// <summary>
        /// Created once for the type and used to choose the power unit in which the rated power is
        /// shown.
        /// </summary>
        private static readonly IUnitGlobalization UnitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Gets the article text for the motor module.
        /// </summary>
        public static string GetArticleDescription4MotorModule(
            IReadOnlyAxis axis,
            ArticleType articleType,
            string articleOrderNumber,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            IDBAdapterForMotorModules dbAdapterForMotorModules,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerGlobalization sizerGlobalization,
            ISizerLogging sizerLogging,
            bool isLoggingEnabled,
            CultureInfo cultureInfo)
        {
            // With logging disabled the logger stays null, and LogIfNeeded then writes nothing.
            var sizerLogger = isLoggingEnabled
                ? sizerLogging.GetLogger(nameof(MotorModuleOrderListHelper))
                : null;

            switch (articleType)
            {
                case ArticleType.PrimaryProduct:
                    // A null axis or a missing generation falls back to the enum's default value
                    // for the database lookup.
                    ControlUnitGeneration controlUnitGeneration = axis?.GetCuGeneration() ?? default;
                    return
                        GetArticleDescription4MotorModule(
                            articleOrderNumber,
                            controlUnitGeneration,
                            dbAdapterForMotorModules,
                            sizerGlobalization,
                            cultureInfo, sizerLogger);
                case ArticleType.AdditionalProduct:
                    return
                        GetArticleDescription4AdditionalProduct(
                            axis,
                            articleOrderNumber,
                            getConfiguration,
                            configInputBuilderFactory, cultureInfo);
                default:
                    return string.Empty;
            }
        }

        #region GetArticleDescription4MotorModule

        private static string GetArticleDescription4MotorModule(string articleOrderNumber,
                                                                ControlUnitGeneration controlUnitGeneration,
                                                                IDBAdapterForMotorModules dbAdapterForMotorModules,
                                                                ISizerGlobalization sizerGlobalization,
                                                                CultureInfo cultureInfo,
                                                                ISizerLogger sizerLogger = null)
        {
            // A null or empty order number returns null, not an empty string, and skips both the
            // lookup and the logging.
            if (string.IsNullOrEmpty(articleOrderNumber))
            {
                return null;
            }

            // Both the database lookup and the comparison in the additional-product path use the
            // order number with its hyphens removed.
            var orderNumberWithoutHyphens = ArticleWithQuantity.RemoveHyphens(articleOrderNumber);

            var productData = dbAdapterForMotorModules.GetConverter(orderNumberWithoutHyphens, controlUnitGeneration);
            string articleDescription;

            if (productData != null)
            {
                string series = sizerGlobalization.GetTranslatedText(productData.GeneralData.Series, cultureInfo);
                string motorModuleType = sizerGlobalization.GetTranslatedText(productData.GeneralData.LoadType.GetTextId(), cultureInfo);
                string seriesDisplayDescription = sizerGlobalization.GetTranslatedText(productData.GeneralData.SeriesDescription, cultureInfo);
                var ratedPower = sizerGlobalization.GetTranslatedText("ID_RatedPower", cultureInfo);
                // ConvertValueToOptimalUnit returns the converted value and the unit to show it
                // in. That unit is translated like any other text id, and the phrase reads as the
                // rated-power text, then the value, then the unit text, separated by spaces.
                var (value, group) = UnitGlobalization.ConvertValueToOptimalUnit(productData.ElectricalData.RatedPower, UnitGroupId.Power);
                var powerKwTransl = sizerGlobalization.GetTranslatedText(group, cultureInfo);
                ratedPower += " " + value + " " + powerKwTransl;
                // The result joins series, load type, series description and the rated-power
                // phrase with a comma and a space.
                articleDescription = $"{series}, {motorModuleType}, {seriesDisplayDescription}, {ratedPower}";
            }
            else
            {
                // An order number the database does not return data for yields the translated
                // not-available text rather than null.
                articleDescription = sizerGlobalization.GetTranslatedText("ID_Product_Not_Available", cultureInfo);
            }

            // Both the composed text and the not-available text are logged when a logger exists.
            LogIfNeeded(sizerLogger, "ArticleText - " + articleDescription);
            return articleDescription;
        }

        #endregion // GetArticleDescription4MotorModule

        #region GetArticleDescription4AdditionalProduct

        private static string GetArticleDescription4AdditionalProduct(
            IReadOnlyAxis axis,
            string articleOrderNumber,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo cultureInfo)
        {
            var orderNumberWithoutHyphens = ArticleWithQuantity.RemoveHyphens(articleOrderNumber);

            // The builder is made for this axis with a null second argument, and CreateConfigInput
            // may return null or an input with an empty context dictionary.
            var configInputBuilder = configInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, null, cultureInfo);
            var configInput = configInputBuilder.CreateConfigInput();
            string articleDescription = string.Empty;

            // Without a non-empty config context no service request is made and the result stays
            // an empty string.
            if (configInput != null && configInput.ConfigContext.ContextDictionary.Any())
            {
                var request = new GetConfigurationInput(
                    configInputBuilder,
                    Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums.ConfigurationUseCase.Other);
                // Every step of the result chain is null-conditional. A missing service,
                // configuration or order number list, or no matching secondary order number,
                // therefore returns null rather than an empty string. The match uses exact,
                // case-sensitive string equality.
                var configurationResult = getConfiguration?.RequestSync(request);
                articleDescription = configurationResult?.Configuration?.OrderNumbers?.SecondaryOrderNumbers?
                        .FirstOrDefault(o => o.OrderNumber.Equals(orderNumberWithoutHyphens))?.ArticleText;
            }

            return articleDescription;
        }

        #endregion // GetArticleDescription4AdditionalProduct

        private static void LogIfNeeded(ISizerLogger sizerLogger, string message)
        {
            sizerLogger?.Info(message);
        }
    }
}

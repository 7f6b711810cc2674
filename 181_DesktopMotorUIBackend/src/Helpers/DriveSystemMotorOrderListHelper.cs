/*
 * Produces order-list article texts for drive-system axes, choosing the route by article type. A
 * primary product is queried through the drive-system data service and formatted into a multi-part
 * translated text. An additional product is located among the motor's or the inverter's secondary
 * order numbers, and its ArticleText is read from a configurator run. The inverter route first
 * configures the motor to learn the frequency-converter order number. A logger is created only
 * when logging is enabled, and the same instance, or null, is passed to every builder.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using static Shared.Common.DomainModel.Commons.Formatting;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList;
using Shared.Motor.DomainModel.Enums;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Globalization;
using static Desktop.Motor.UI.Backend.Helpers.MotorOrderListHelperCommonFunctions;

namespace Desktop.Motor.UI.Backend.Helpers
{
    /// <summary>
    /// Provides helper methods for managing motor articles and orders.
    /// </summary>
    /// <remarks>
    /// This static class includes functionality to determine article descriptions based on the article type,
    /// handle operations on drive system motors, and include additional parameters or customizations.
    /// </remarks>
    public static class DriveSystemMotorOrderListHelper
    {
        public static string GetArticleDescription(IReadOnlyAxis readOnlyAxis, ArticleType articleType, IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> getDriveSystemDataForOrderList, 
            string articleOrderNumber, IConfigurator configurator, ISizerGlobalization sizerGlobalization, ISizerLogging sizerLogging, bool isLoggingEnabled)
        {
            // sizerGlobalization is needed by both real branches. sizerLogging is used only when
            // isLoggingEnabled is true, and must then be non-null.
            ArgumentNullException.ThrowIfNull(sizerGlobalization,nameof(sizerGlobalization));
            var logger = isLoggingEnabled ? sizerLogging.GetLogger("MotorOrderListHelper") : null;

            switch (articleType)
            {
                // UNKNOWN and any unlisted enum value both give an empty string.
                case ArticleType.UNKNOWN:
                    return string.Empty;
                case ArticleType.PrimaryProduct:
                    return GetArticleDescriptionForMotor(getDriveSystemDataForOrderList, readOnlyAxis, sizerGlobalization, logger);
                case ArticleType.AdditionalProduct:
                    // The culture is read once here and used for every configurator call on the
                    // additional-product route.
                    return GetArticleDescriptionForAdditionalProduct(articleOrderNumber, readOnlyAxis, configurator, sizerGlobalization.GetCurrentCulture(), logger);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Determines the article description for a given motor or drive system motor.
        /// </summary>
        /// <param name="getDriveSystemDataForOrderList">The service that retrieves drive system data based on the given input.</param>
        /// <param name="axis">The axis containing the motor, or drive system motor, and related information.</param>
        /// <param name="globalization">The global configuration text provider for retrieving translated text.</param>
        /// <param name="sizerLogger">The logger implementation for logging purposes, or <c>null</c> if logging is disabled.</param>
        /// <returns>A string description of the article if the motor or drive system motor is valid and available in the data; otherwise, an empty string.</returns>
        public static string GetArticleDescriptionForMotor(IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> getDriveSystemDataForOrderList, IReadOnlyAxis axis, ISizerGlobalization globalization, ISizerLogger sizerLogger = null)
        {
            var whMotor = axis.GetMotor();
            var supplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
            var serviceInputReader = new ServiceInputReaderFromAdapter(axis, whMotor);
            // The service input combines the selected base-type data id, the divergent supply
            // voltage and the geared dimensioning specifications read through the adapter.
            var input = new GetDriveSystemDataForOrderListInput(whMotor.GetSelectedBaseTypeDataId(), supplyVoltage, serviceInputReader.ReadGearedDimensioningSpecifications());
            var result = getDriveSystemDataForOrderList.RequestSync(input);
            // A missing or invalid result gives an empty string. A valid result that is not in the
            // database instead gives the not-available text further down.
            if (result == null || !result.IsResultValid)
            {
                return string.Empty;
            }
            return GetArticleDescriptionForDriveSystemMotor(result, globalization, sizerLogger);
        }

        /// <summary>
        /// The text is built in a fixed order: series [mounted-converter phrase], gearbox type and
        /// short type, speed range, [system power], poles, ratio, cooling method, [service factor].
        /// The bracketed parts appear only when their condition holds. For example, with 4 poles
        /// and no power or service factor, the text reads "Series, Type Short, SpeedRange X, 4
        /// Poles, Ratio 12.50, Cooling", using translated words.
        /// </summary>
        public static string GetArticleDescriptionForDriveSystemMotor(GetDriveSystemDataForOrderListResult driveSystemMotorData, ISizerGlobalization globalization, ISizerLogger sizerLogger)
        {
            ArgumentNullException.ThrowIfNull(globalization,nameof(globalization));
            if (!driveSystemMotorData.IsAvailableInDb)
            {
                return globalization.GetTranslatedText("ID_Product_Not_Available", true);
            }

            var orderListHelperText = string.Empty;
            var driveSystemSeries = globalization.GetTranslatedText(driveSystemMotorData.MotorSeries, true);
            orderListHelperText += driveSystemSeries;
            if (driveSystemMotorData.InverterMounting == InverterMounting.MotorMounted)
            {
                var withMountedFrequencyConverter = globalization.GetTranslatedText("ID_WithMountedFrequencyConverter", true);
                orderListHelperText += " " + withMountedFrequencyConverter;
            }
            var gearboxType = globalization.GetTranslatedText(driveSystemMotorData.GearboxType, true);
            // The short gearbox type is appended untranslated here, unlike in the adapter-gearbox
            // text.
            var gearboxTypeShort = driveSystemMotorData.GearboxTypeShort;
            orderListHelperText += ", " + gearboxType + " " + gearboxTypeShort;

            var speedRange = globalization.GetTranslatedText("ID_SpeedRange", true);
            var translatedSpeedRange = globalization.GetTranslatedText(driveSystemMotorData.SpeedRange.GetShortTextId(), true);
            orderListHelperText += ", " + speedRange + " " + translatedSpeedRange;
            if (driveSystemMotorData.MotorRatedPower.HasValue)
            {
                // Power is passed with the Performance unit group and kW unit ids, leaving unit
                // conversion and the label to GetTranslatedValueWithUnit.
                var systemPower = GetTranslatedValueWithUnit("ID_SystemPower", driveSystemMotorData.MotorRatedPower.Value, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Performance, Siemens.Sizer.UnitHandling.Ids.UnitId.kw, globalization);
                orderListHelperText += ", " + systemPower;
            }

            var numberOfPoles = driveSystemMotorData.MotorNumberOfPoles.ToString();
            var poles = globalization.GetTranslatedText("ID_Poles", true);
            orderListHelperText += ", " + numberOfPoles + " " + poles;
            var gearboxRatioLabel = globalization.GetTranslatedText("ID_GearboxRatio", true);
            var gearboxRatio = GuiRelevant.Value2StringWithFixDecimalPlaces(driveSystemMotorData.GearboxRatio, 2, globalization.GetCurrentCulture());
            orderListHelperText += ", " + gearboxRatioLabel + " " + gearboxRatio;
            var motorCoolingMethod = globalization.GetTranslatedText(driveSystemMotorData.MotorCoolingMethod.GetTextId(), true);
            orderListHelperText += ", " + motorCoolingMethod;
            if (driveSystemMotorData.GearboxServiceFactor.HasValue)
            {
                var gearboxServiceFactor = globalization.GetTranslatedText("ID_Gearbox_service_factor_orderlist", true);
                // The service factor uses Value2String with 3, not the fixed-decimal formatter
                // with 2 used for the ratio.
                var actualServiceFactor = GuiRelevant.Value2String(driveSystemMotorData.GearboxServiceFactor.Value, 3, globalization.GetCurrentCulture());
                orderListHelperText += ", " + gearboxServiceFactor + " " + actualServiceFactor;
            }
            
            // This call is not guarded by a toggle; the logger passed in is null when the caller
            // disabled logging.
            LogIfNeeded(sizerLogger, $"ArticleText - {orderListHelperText}");
            return orderListHelperText;
        }

        /// <summary>
        /// Returns an empty string when the number belongs to neither the motor nor the inverter
        /// list. Returns null when a configuration exists but holds no matching secondary entry.
        /// </summary>
        public static string GetArticleDescriptionForAdditionalProduct(string orderNumber, IReadOnlyAxis axis, IConfigurator configurator, CultureInfo cultureInfo, ISizerLogger sizerLogger = null)
        {
            var configContext = new ConfigContext(axis.GetMotorConfigContextParameters());
            IOrderNumbers orderNumbers = null;
            ConfigContext configContextToUse = null;
            var orderNumberCasted = new OrderNumberOperations(orderNumber);
            // Matching uses the plain order number with hyphens removed, whereas
            // AdditionalProductInfoExtractor uses the short-options form.
            var orderNumberAdditional = orderNumberCasted.GetOrderNumber();
            orderNumberAdditional = ArticleWithQuantity.RemoveHyphens(orderNumberAdditional);

            // check whether the orderNumber is included in the MotorAdapter or only in the INV adapter.
            var driveSystemMotorOrderNumbers = axis.GetMotor()?.GetDriveSystemMotorOrderNumbers();
            var driveSystemInverterOrderNumbers = axis.GetMotor()?.GetDriveSystemInverterOrderNumbers(String.Empty);

            if (driveSystemMotorOrderNumbers?.SecondaryOrderNumbers?.Any(x => x.OrderNumber.Equals(orderNumberAdditional)) == true)
            {
                orderNumbers = driveSystemMotorOrderNumbers;
                configContextToUse = configContext;
            }
            else if (driveSystemInverterOrderNumbers?.SecondaryOrderNumbers?.Any(x => x.OrderNumber.Equals(orderNumberAdditional)) == true)
            {
                // An inverter-only number needs inverter order numbers built from the motor
                // configuration, and it uses the drive-system converter context instead of the
                // motor context.
                orderNumbers = RetrieveOrderNumbers4InverterConfig(driveSystemMotorOrderNumbers, driveSystemInverterOrderNumbers, configContext, configurator, cultureInfo);
                configContextToUse = new ConfigContext(axis.GetDriveSystemConverterConfigContextParameters());
            }
            
            // Also reached when the inverter route finds no frequency-converter consequence,
            // because RetrieveOrderNumbers4InverterConfig then returns null.
            if (orderNumbers == null)
            {
                return string.Empty;
            }

            IConfiguration configuration;
            using (var tokenSource = new CancellationTokenSource())
            {
                configuration =
                    configurator?.GetConfiguration(orderNumbers, configContextToUse, cultureInfo, tokenSource.Token);
            }

            var text = configuration?.OrderNumbers?.SecondaryOrderNumbers
                .FirstOrDefault(o => o.OrderNumber.Equals(orderNumberAdditional))?.ArticleText;

            LogIfNeeded(sizerLogger, $"ArticleText - Additional product ({orderNumber}) (ConfigEngine) - {text}");
            return text;

        }

        /// <summary>
        /// The motor order numbers are configured with the motor context. The FrequencyConverter
        /// primary consequence is then used to complete the inverter order numbers. The result is
        /// null when that consequence is absent.
        /// </summary>
        private static IOrderNumbers RetrieveOrderNumbers4InverterConfig(IOrderNumbers orderNumbersMotor, IOrderNumbers orderNumbersInverter, ConfigContext configContext, IConfigurator configurator, CultureInfo cultureInfo)
        {
            IConfiguration configuration;
            using (var tokenSource = new CancellationTokenSource())
            {
                configuration = configurator?.GetConfiguration(orderNumbersMotor, configContext, cultureInfo, tokenSource.Token);
            }

            if (configuration?.ConfigConsequence?.PrimaryConsequenceDictionary.ContainsKey(ConfigurationConsequenceList.FrequencyConverter) == true)
            {
                // The as-cast gives null if the consequence value is not a string.
                var orderNumberInverter = configuration.ConfigConsequence.PrimaryConsequenceDictionary[ConfigurationConsequenceList.FrequencyConverter] as string;

                // The inverter's own primary number is kept when present and replaced by the
                // consequence only when null. The secondary numbers come from the inverter list,
                // and the consequence is also passed as the third argument.
                return new OrderNumbers(orderNumbersInverter.PrimaryOrderNumber ?? orderNumberInverter, orderNumbersInverter.SecondaryOrderNumbers, orderNumberInverter);
            }

            return null;
        }
    }
}

/*
 * Supplies the general labels for drive-system reports. It takes the base collector's labels and
 * replaces the device-name, detailed-information and motor-characteristics texts with texts for
 * the motor and frequency-converter combination.
 */
using System;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.DriveSystemData
{
    public class DriveSystemBaseDataCollector(IStatusCalculationService statusCalculationService,
        IFormatHelper formatHelper, Func<Func<object>, double, byte[]> renderToByteArrayFunc,
        ISizerLogging sizerLogging)
        : BaseDataCollector(statusCalculationService, formatHelper, renderToByteArrayFunc, sizerLogging)
    {
        public override GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor? accessor, CultureInfo? culture)
        {
            // A null culture falls back to "en" before the base call, so the base collector always
            // receives a culture.
            culture ??= CultureInfo.GetCultureInfo("en");

            var generalLabelsData = base.GetGeneralLabels(accessor, culture);
            // If the base returns no labels, there is nothing to adjust, so null is passed on to
            // the caller.
            if (generalLabelsData is null)
            {
                return null;
            }
            // The replacement texts come from FormatHelper without the culture argument, so only
            // the base part of the labels uses the culture.
            generalLabelsData.DeviceNameText = FormatHelper.GetTranslatedText("ID_MotorFreqConvCombination");
            generalLabelsData.DetailedInformationText =
                FormatHelper.GetTranslatedText("ID_Motor_frequency_converter_combination_data");
            generalLabelsData.MotorCharacteristicsText =
                FormatHelper.GetTranslatedText("ID_Motor_frequency_converter_combination_dimensioning");
            return generalLabelsData;
        }
    }
}

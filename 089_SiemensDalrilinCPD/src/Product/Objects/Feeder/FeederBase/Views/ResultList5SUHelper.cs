/*
 * Turns a 5SU filter result into list text. A two-row order-number string is passed as the only
 * argument to ResultListHelper.Create. The first row holds currents, breaking capacities, design
 * and the temperature-dependent rating. The second row holds voltage, poles, fault current and
 * width.
 */
using System.Globalization;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    static class ResultList5SUHelper
    {
        /// <summary>
        /// Only the order-number field is set, so any leading line break in the created text is
        /// trimmed. Leading carriage returns are removed first, then leading line feeds, so a
        /// leading "\r\n" goes away but a leading "\n\r" would keep its "\r".
        /// </summary>
        public static string Convert(Base5SUFilterResult listEntry, CultureInfo culture)
        {
            return ResultListHelper.Create(new StarterListEntryTextArgs
            {
                ShortCircuitProtectionMlfb = CreateMlfbDisplayString5Su(culture, listEntry),
            }, culture).TrimStart('\r').TrimStart('\n');
        }

        /// <summary>
        /// Label texts are localized first, and the measured values are then formatted in the given
        /// culture.
        /// </summary>
        private static string CreateMlfbDisplayString5Su(CultureInfo culture, Base5SUFilterResult listEntry)
        {
            var numberOfPoles = TextProvider.GetText("NumberOfPolesLabel", culture);
            var width = TextProvider.GetText("Cpd_Width", culture);
            var at = TextProvider.GetText("At", culture);

            var mlfb = Mlfb.Format(listEntry.Mlfb);
            var ratedCurrent = ResultListHelper.GetCurrentStringWithUnit(culture, listEntry.RatedCurrent);
            var icu = ResultListHelper.GetKiloAmpereStringWithUnit(culture, listEntry.BreakingCapacityIcuIec60947);
            var icn = ResultListHelper.GetKiloAmpereStringWithUnit(culture, listEntry.BreakingCapacityIcnEn60898);
            var poles = listEntry.Poles.GetDescription();
            var voltage = ResultListHelper.GetVoltageStringWithUnit(culture, listEntry.Voltage);
            var ratedCurrentForTemp = ResultListHelper.GetCurrentStringWithUnit(culture, listEntry.RatedCurrentForTemperature);
            // The cabinet temperature is formatted in the culture with a fixed " °C" suffix. The
            // width also uses a fixed " mm" suffix.
            var tempText = listEntry.CabinetTemperature.ToString(culture) + " °C";
            var widthMm = $"{listEntry.Width.ToString(culture)} mm";

            // The switch-off characteristic's enum name serves directly as the text id for its
            // localized name.
            var design = TextProvider.GetText("Cpd_Design", culture) + " = "
                + TextProvider.GetText(listEntry.SwitchOffCharactersticRcbo.ToString(), culture);
            // The fault current is stored in milliamperes, as the product database holds it, and
            // displayed in milliamperes, for example 30 mA.
            var faultCurrent = ValueWithUnit.Create(listEntry.FaultCurrent, Unit.MilliAmpere)
                .AsUnit(Unit.MilliAmpere).AsDisplayValue(culture, true);
            var faultCurrentDisplay = TextProvider.GetText("FaultCurrent", culture) + " = "
                + faultCurrent;

            // The rated current at the cabinet temperature is shown as "<current> <At text>
            // <temperature> °C".
            var mlfbFirstRowDisplayString = $"{mlfb} (In = {ratedCurrent}, Icu = {icu}, Icn = {icn}, {design}, {ratedCurrentForTemp} {at} {tempText})";
            var mlfbSecondRowDisplayString = $"U = {voltage}, {numberOfPoles} = {poles}, {faultCurrentDisplay}, {width} = {widthMm}";
            // The two rows are joined with CRLF, the same line break the other list helpers use.
            var mlfbDisplayString = string.Join("\r\n", mlfbFirstRowDisplayString, mlfbSecondRowDisplayString);

            return mlfbDisplayString;
        }
    }
}

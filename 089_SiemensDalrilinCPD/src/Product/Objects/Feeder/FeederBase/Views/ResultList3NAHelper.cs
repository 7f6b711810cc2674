/*
 * Turns a 3NA fuse filter result into two lines of list text. The first line is the device text
 * from ResultListHelper.GetDeviceListText, built from the formatted order-number string. The
 * second line is the localized mounting type and indicator design.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    static class ResultList3NAHelper
    {
        public static string Convert(Base3NAFilterResult listEntry, CultureInfo culture)
        {
            var textArgs = new StarterListEntryTextArgs3NA
            {
                FuseIndicatorDesign = listEntry.IndicatorDesign,
                FuseMountingType = listEntry.MountingType,
                ShortCircuitProtectionMlfb = FormatMlfbString3NA(listEntry, culture)
            };

            // The out flag from GetDeviceListText is discarded because this entry only needs the
            // text.
            var mlfbWithDetails = ResultListHelper.GetDeviceListText(textArgs, out bool _);
            // Both enum values are localized by using their description as a text id.
            var fuseMountingType = TextProvider.GetText(textArgs.FuseMountingType.GetDescription(), culture);
            var fuseDesign = TextProvider.GetText(textArgs.FuseIndicatorDesign.GetDescription(), culture);

            // Device details are on the first line; mounting type and design, separated by a
            // comma, are on the second.
            return $"{mlfbWithDetails}\r\n{fuseMountingType}, {fuseDesign}";
        }

        /// <summary>
        /// Returns null for a null entry.
        /// </summary>
        private static string FormatMlfbString3NA(Base3NAFilterResult listEntry, CultureInfo culture)
        {
            if (listEntry is null)
            {
                return null;
            }

            var current = ResultListHelper.GetCurrentStringWithUnit(culture, listEntry.RatedCurrent);
            var voltage = listEntry.Voltage.ToString(culture);
            var fuseSize = listEntry.Size.ToString();
            var operatingClass = listEntry.OperatingClass.GetDescription();
            var mlfb = Mlfb.Format(listEntry.Mlfb);

            // SINAMICS protection results leave out the Icu breaking-capacity segment. All other
            // results insert it, in kiloamperes, between In and U.
            var mlfbDisplayString = listEntry is ISinamicsProtectionFilterResult ?
                $"{mlfb} (In = {current}, U = {voltage} V, {operatingClass}, {fuseSize})" :
                $"{mlfb} (In = {current}, Icu = {ResultListHelper.GetKiloAmpereStringWithUnit(culture, listEntry.BreakingCapacity)}, U = {voltage} V, {operatingClass}, {fuseSize})";
            return mlfbDisplayString;
        }
    }
}

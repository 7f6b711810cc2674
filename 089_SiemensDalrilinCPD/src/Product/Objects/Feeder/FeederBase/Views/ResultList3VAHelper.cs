/*
 * Turns a 3VA filter result into list text through ResultListHelper.Create, following the 3RV
 * helper. It differs in two ways: it adds a localized connection type, and it labels the frame
 * size.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    static class ResultList3VAHelper
    {
        public static string Convert(Base3VAFilterResult listEntry, CultureInfo culture)
        {
            // The connection type text id is formed by appending "Description" to the connection
            // type value as a string.
            return ResultListHelper.Create(new StarterListEntryTextArgs
            {
                OverloadSettingLowerCurrent = listEntry.OverloadCurrentMin,
                OverloadSettingUpperCurrent = listEntry.OverloadCurrentMax,
                ShortCircuitProtectionMlfb = FormatMlfbString3VA(listEntry, culture),
                StartText = TextProvider.GetText("StarterListEntryRangeTextIec", culture),
                ConnectionType = TextProvider.GetText(listEntry.ConnectionType + "Description", culture)
            }, culture);
        }

        /// <summary>
        /// Returns null for a null entry.
        /// </summary>
        private static string FormatMlfbString3VA(Base3VAFilterResult listEntry, CultureInfo culture)
        {
            if (listEntry is null)
            {
                return null;
            }

            // The raw frame size goes through DeviceSize.For3VA. The result is shown after a
            // localized label as "<FrameSize text> = <size>".
            var deviceSize = DeviceSize.For3VA(listEntry.FrameSize);
            var frameSizeText = $"{TextProvider.GetText("FrameSize", culture)} = {deviceSize}";

            // SINAMICS protection results use the variant without Icu; all others include the Icu
            // breaking capacity.
            var mlfbDisplayString = listEntry is ISinamicsProtectionFilterResult ?
                ResultListHelper.CreateMlfbDisplayStringNoIcu(culture, frameSizeText, listEntry.Mlfb, listEntry.RatedCurrent) :
                ResultListHelper.CreateMlfbDisplayString(culture, frameSizeText, listEntry.Mlfb, listEntry.RatedCurrent, listEntry.BreakingCapacityIcu);

            return mlfbDisplayString;
        }
    }
}

/*
 * Turns a 3RV filter result into list text. It passes the overload setting range, a localized
 * range start text and a formatted order-number string to ResultListHelper.Create.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    static class ResultList3RVHelper
    {
        public static string Convert(Base3RVFilterResult listEntry, CultureInfo culture)
        {
            // Only these four argument fields are set; every other field of the argument object
            // keeps its default.
            return ResultListHelper.Create(new StarterListEntryTextArgs
            {
                OverloadSettingLowerCurrent = listEntry.OverloadCurrentMin,
                OverloadSettingUpperCurrent = listEntry.OverloadCurrentMax,
                ShortCircuitProtectionMlfb = FormatMlfbString3RV(listEntry, culture),
                StartText = TextProvider.GetText("StarterListEntryRangeTextIec", culture)
            }, culture);
        }

        /// <summary>
        /// Returns null for a null entry.
        /// </summary>
        private static string FormatMlfbString3RV(Base3RVFilterResult listEntry, CultureInfo culture)
        {
            if (listEntry is null)
            {
                return null;
            }

            // The size enum is written as its plain name, without the localized frame-size label
            // that the 3VA helper adds.
            var frameSizeText = listEntry.Size.ToString();
            // SINAMICS protection results use the variant without Icu; all others include the Icu
            // breaking capacity.
            var mlfbDisplayString = listEntry is ISinamicsProtectionFilterResult ?
                ResultListHelper.CreateMlfbDisplayStringNoIcu(culture, frameSizeText, listEntry.Mlfb, listEntry.RatedCurrent) :
                ResultListHelper.CreateMlfbDisplayString(culture, frameSizeText, listEntry.Mlfb, listEntry.RatedCurrent, listEntry.BreakingCapacityIcu);

            return mlfbDisplayString;
        }
    }
}

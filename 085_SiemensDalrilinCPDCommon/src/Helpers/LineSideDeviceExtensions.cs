/*
 * Builds display strings for line-side devices and checks where they came from. FormatArticleInfo
 * joins Mlfb with the series name, and GetDisplayName joins the device or accessor name with its
 * group path. IsFromSizer tests the Source text.
 */
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class LineSideDeviceExtensions
    {
        public static string FormatArticleInfo(this ILineSideDevice lineSideDevice)
        {
            ArgumentValidator.AssertNotNull(() => lineSideDevice);

            var mlfb = lineSideDevice.Mlfb;

            if (!string.IsNullOrEmpty(lineSideDevice.NameOfSeries))
            {
                // Spaces become U+2007 figure spaces, which do not allow a line break, so a series
                // such as "A B" stays on one line inside the brackets.
                var nameOfSeries = lineSideDevice.NameOfSeries.Replace(" ", "\u2007");
                return $"{mlfb} ({nameOfSeries})";
            }

            return mlfb;
        }

        public static bool IsFromSizer(this ILineSideDevice lineSideDevice)
        {
            if (lineSideDevice == null)
            {
                throw new ArgumentNullException(nameof(lineSideDevice));
            }

            // A null Source gives false, and case is ignored, so "sizer" also matches.
            return lineSideDevice.Source?.Equals("Sizer", StringComparison.OrdinalIgnoreCase)
                   ?? false;
        }

        public static string GetDisplayName(this ILineSideDevice lineSideDevice, ITextProvider textProvider)
        {
            lineSideDevice.AssertNotNull(nameof(lineSideDevice));
            textProvider.AssertNotNull();

            var parentGroup = lineSideDevice.Accessor.GetParentGroupOrSelfIfGroup();
            var article = lineSideDevice.Accessor as Cyravex.Plugin.IReadOnlyArticle;
            if (article is not null)
            {
                var device = article.GetDevice();
                // Position is zero-based, so the article at Position 0 is shown as number 1.
                return $"{device.GetName()} ({parentGroup.GetFullGroupPath()} > {textProvider.GetText("Cpd_Article")} {lineSideDevice.Position + 1})";
            }

            return $"{lineSideDevice.Accessor.GetName()} ({parentGroup.GetFullGroupPath()})";
        }
    }
}

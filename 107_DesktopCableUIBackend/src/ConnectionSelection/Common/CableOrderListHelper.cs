/*
 * Builds the order-list text for a cable article. The length is formatted in the length unit group
 * with the current culture. The unit, the description and any connector names are then translated.
 * Example: with translated description D, value text V and unit U, the result is "D: V U". It
 * becomes "D (M / C): V U" when both connector texts are given.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using System;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Common
{
    public static class CableOrderListHelper
    {
        public static string GetCableProductArticleText(ISizerGlobalization globalization, double cableLength,
            string description, string connectorMotorSide, string connectorConverterSide)
        {
            ArgumentNullException.ThrowIfNull(globalization);

            (string firstValue, string unit) = new NumericOutputValue(cableLength, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, string.Empty, Siemens.Sizer.UnitHandling.Ids.UnitId.m)
                .ToString(globalization.GetCurrentCulture());

            string valueText = firstValue;
            string unitText = unit;
            // The unit text from the numeric formatter and the description are each translated
            // once and reused by both output formats below.
            string translationUnit = globalization.GetTranslatedText(unitText, true);
            string translationDescription = globalization.GetTranslatedText(description, true);

            string productText = $"{translationDescription}: {valueText} {translationUnit}";

            // Connectors appear only as a pair: if either side is null or empty, neither is shown
            // and the plain format is kept.
            if (!string.IsNullOrEmpty(connectorMotorSide) && !string.IsNullOrEmpty(connectorConverterSide))
            {
                productText = $"{translationDescription} ({globalization.GetTranslatedText(connectorMotorSide, true)} / {globalization.GetTranslatedText(connectorConverterSide, true)}): {valueText} {translationUnit}";
            }

            return productText;
        }
    }
}

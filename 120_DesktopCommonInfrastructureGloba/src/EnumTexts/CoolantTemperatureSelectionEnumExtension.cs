/*
 * Maps a CoolantTemperatureSelection value to the text id for its label. UNKNOWN gets a readable
 * placeholder instead of an id, and any value not listed returns an empty string.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class CoolantTemperatureSelectionEnumExtension
    {
        public static string GetTextId(this CoolantTemperatureSelection coolantTemperatureSelection)
        {
            // The empty start value is what comes back for any value that matches none of the
            // cases.
            var result = "";
            switch (coolantTemperatureSelection)
            {
                case CoolantTemperatureSelection.UNKNOWN:
                    // This is a bracketed placeholder text, not an ID_ key like the other two
                    // cases.
                    result = "<coolant temperature selection>";
                    break;
                case CoolantTemperatureSelection.CatalogValue:
                    result = "ID_CoolantTemperatureSelection_CatalogValue";
                    break;
                case CoolantTemperatureSelection.Manually:
                    result = "ID_CoolantTemperatureSelection_Manually";
                    break;
            }

            return result;
        }
    }
}

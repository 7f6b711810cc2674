/*
 * Maps a TemperatureClass value to the text id for its temperature-rise class label. B80K maps to
 * class B, and every other value, including F105K, maps to class F.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.Globalization.EnumTexts
{
    public static class TemperatureClassEnumExtension
    {
        public static string GetTextId(this TemperatureClass temperatureClass)
        {
            string result = "";
            switch (temperatureClass)
            {
                case TemperatureClass.B80K:
                    {
                        result = "ID_TemperatureRiseClass_B";
                        break;
                    }
                case TemperatureClass.F105K:
                    {
                        result = "ID_TemperatureRiseClass_F";
                        break;
                    }
                // Any class other than B80K, such as a value added later, gets the class F id, so
                // the result is never empty.
                default:
                    {
                        result = "ID_TemperatureRiseClass_F";
                        break;
                    }
            }

            return result;
        }
    }
}

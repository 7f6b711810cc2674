/*
 * Keeps a fixed ordered list pairing nullable converter frequency values with text identifiers and
 * returns the identifier for a given value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.Globalization
{
    public static class ConverterFrequencyList
    {
        /// <summary>
        /// 0 and null are distinct keys: 0 means ID_Any, while null means ID_FactorySetting. The
        /// other keys are in hertz, for example 1250 pairs with ID_1_25_kHz.
        /// </summary>
        private static readonly List<KeyValuePair<int?, string>> _converterFrequencyList = new List<KeyValuePair<int?, string>>
        {
            new KeyValuePair<int?, string>(0, "ID_Any"),
            new KeyValuePair<int?, string>(null, "ID_FactorySetting"),
            new KeyValuePair<int?, string>(1000, "ID_1_kHz"),
            new KeyValuePair<int?, string>(1250, "ID_1_25_kHz"),
            new KeyValuePair<int?, string>(2000, "ID_2_kHz"),
            new KeyValuePair<int?, string>(2500, "ID_2_5_kHz"),
            new KeyValuePair<int?, string>(4000, "ID_4_kHz"),
            new KeyValuePair<int?, string>(5000, "ID_5_kHz"),
            new KeyValuePair<int?, string>(6000, "ID_6_kHz"),
            new KeyValuePair<int?, string>(7500, "ID_7_5_kHz"),
            new KeyValuePair<int?, string>(8000, "ID_8_kHz"),
            new KeyValuePair<int?, string>(10000, "ID_10_kHz"),
            new KeyValuePair<int?, string>(12000, "ID_12_kHz"),
            new KeyValuePair<int?, string>(14000, "ID_14_kHz"),
            new KeyValuePair<int?, string>(16000, "ID_16_kHz")
        };

        public static string GetValue(int? key)
        {
            // Nullable equality lets null match only the null entry. First scans in list order and
            // throws InvalidOperationException for any unlisted key, such as 3000.
            return _converterFrequencyList.First(x => x.Key == key).Value;
        }
    }
}

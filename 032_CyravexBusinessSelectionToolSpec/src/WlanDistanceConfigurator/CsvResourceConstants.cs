/*
 * Holds the string keys, CSV column headers, file names and small lookup helpers that the WLAN
 * distance calculation uses to find and read its CSV tables. Nested structs group channel widths,
 * IEEE standard names, WLAN device types and CSV content. Only ChannelWidths, IeeeStandards and
 * TypeOfWlanDevice carry methods or a static mapping, and no struct holds instance state. The
 * helpers compare a raw standard string exactly, so callers must pass the same text as these
 * constants.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;

/*
* This struct is explicitly used with CSV Table Files.
* Changing it could break other types of documents.
* Do not touch it, if you want change or enhance something then please create a new struct.
*/
public struct CsvResourceConstants
{
    /// <summary>
    /// Resource keys for the selectable channel widths, each one a full settings key rather than a
    /// bare number.
    /// </summary>
    public struct ChannelWidths
    {
        public const string Width20MHz = "WlanDistanceCalculator.Settings.ChannelWidth.20MHz";
        public const string Width40MHzMinus = "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus";
        public const string Width40MHzPlus = "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus";
        public const string Width80MHz = "WlanDistanceCalculator.Settings.ChannelWidth.80MHz";

        /// <summary>
        /// Builds a new list on every call, so a caller may change its copy without affecting
        /// others. The list holds the 20 MHz, 40 MHz minus and 40 MHz plus keys in that order.
        /// </summary>
        public static IEnumerable<string> GetChannelWidths()
        {
            return new List<string>
            {
                Width20MHz, Width40MHzMinus, Width40MHzPlus
            };
        }
    }

    /// <summary>
    /// IEEE standard names in their full "802.11x" form, unlike the short "11x" forms in
    /// CsvContent.
    /// </summary>
    public struct IeeeStandards
    {
        public const string Standard11A = "802.11a";
        public const string Standard11G = "802.11g";
        public const string Standard11Ac = "802.11ac";
        public const string Standard11Na = "802.11na";
        public const string Standard11Ng = "802.11ng";

        /// <summary>
        /// Null returns false instead of throwing. The comparison is exact and case-sensitive, so
        /// "802.11na" and "802.11ng" return true, while "802.11n" or "802.11NA" return false.
        /// </summary>
        public static bool IsStandard11N(string standard)
        {
            if (standard == null)
                return false;

            return standard == Standard11Na || standard == Standard11Ng;
        }

        /// <summary>
        /// The null check comes first so that Equals is never called on a null reference. Only the
        /// exact text "802.11ac" returns true.
        /// </summary>
        public static bool IsStandard11Ac(string standard)
        {
            return standard != null && standard.Equals(Standard11Ac);
        }

        /// <summary>
        /// Both 11n variants map to the same property key "SupportsIeee11n", so the mapping cannot
        /// be reversed to a single standard. Reading an unknown standard through the indexer
        /// throws, and a null key throws as well.
        /// </summary>
        public static readonly Dictionary<string, string> StandardValueToArticlePropertyKeyMapping = new()
        {
            { Standard11A, "SupportsIeee11a" },
            { Standard11Ac, "SupportsIeee11ac" },
            { Standard11G, "SupportsIeee11g" },
            { Standard11Na, "SupportsIeee11n" },
            { Standard11Ng, "SupportsIeee11n" }
        };
    }

    /// <summary>
    /// WLAN device type identifiers, written with an underscore, e.g. "SCALANCE_W760".
    /// </summary>
    public struct TypeOfWlanDevice
    {
        public const string ScalanceW720 = "SCALANCE_W720";
        public const string ScalanceW730 = "SCALANCE_W730";
        public const string ScalanceW740 = "SCALANCE_W740";
        public const string ScalanceW760 = "SCALANCE_W760";
        public const string ScalanceW770 = "SCALANCE_W770";
        public const string ScalanceW780 = "SCALANCE_W780";

        /// <summary>
        /// A lazy iterator that yields the six device types in ascending order from W720 to W780.
        /// Each new enumeration starts again from the first value.
        /// </summary>
        public static IEnumerable<string> GetAll()
        {
            yield return ScalanceW720;
            yield return ScalanceW730;
            yield return ScalanceW740;
            yield return ScalanceW760;
            yield return ScalanceW770;
            yield return ScalanceW780;
        }
    }

    /// <summary>
    /// Names and values that must match the CSV files and their names exactly.
    /// </summary>
    public struct CsvContent
    {
        public const string WlanFrequencyBand5Ghz = "WlanDistanceCalculator.Settings.FrequencyBand.5GHz";
        public const string WlanFrequencyBand3Ghz = "WlanDistanceCalculator.Settings.FrequencyBand.3GHz";

        /// <summary>
        /// The W760 and W770 share one country list file, W780 has its own, and a generic SCALANCE
        /// list exists as well. The values carry no file extension.
        /// </summary>
        public const string FileNameCountryListW760W770 = "countrylist_SCALANCE_W770_W760";
        public const string FileNameCountryListW780 = "countrylist_SCALANCE_W780";
        public const string FileNameCountryList = "countrylist_SCALANCE";

        public const string DeviceFamilyName = "IndustrialCommunication";

        #region Column names defined from documents

        /// <summary>
        /// These must equal the CSV header text exactly, including case, spaces ("PASSIVE SCAN")
        /// and signs ("HT40-", "HT40+").
        /// </summary>
        public const string ColumnNameCountry = "COUNTRY";
        public const string ColumnNameMode = "MODE";
        public const string ColumnNameChannel = "CH";
        public const string ColumnNameMhz = "MHz";
        public const string ColumnNameMw = "mW";
        public const string ColumnNameDbm = "dBm";
        public const string ColumnNameHt20 = "HT20";
        public const string ColumnNameHt40Minus = "HT40-";
        public const string ColumnNameHt40Plus = "HT40+";
        public const string ColumnNameUsage = "USAGE";
        public const string ColumnNamePassiveScan = "PASSIVE SCAN";
        public const string ColumnNameDfs = "DFS";
        public const string ColumnNameCert = "CERT";
        public const string ColumnNameDataRate = "DataTransferRate";
        public const string ColumnNameStreams = "Streams";

        /* 11N Specific Column names */
        public const string ColumnName11NDataRate20Mhz800Ns = "DataTransferRate_20MHz_800ns";
        /// <summary>
        /// The four 11n data rate columns combine a 20 or 40 MHz width with an 800 or 400 ns value
        /// in the header text.
        /// </summary>
        public const string ColumnName11NDataRate20Mhz400Ns = "DataTransferRate_20MHz_400ns";
        public const string ColumnName11NDataRate40Mhz800Ns = "DataTransferRate_40MHz_800ns";
        public const string ColumnName11NDataRate40Mhz400Ns = "DataTransferRate_40MHz_400ns";

        // Transmission power for 11N
        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz2412 =
            "TransmitPower_20MHz_2.412";

        /// <summary>
        /// The 2.4 GHz headers give the frequency without a unit, e.g. "2.442", while the 5 GHz
        /// headers add "GHz", e.g. "5.5GHz". The exact text must be kept so the columns can be
        /// found.
        /// </summary>
        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz2442 =
            "TransmitPower_20MHz_2.442";

        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz2472 =
            "TransmitPower_20MHz_2.472";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz2422 =
            "TransmitPower_40MHz_2.422";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz2447 =
            "TransmitPower_40MHz_2.447";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz2462 =
            "TransmitPower_40MHz_2.462";

        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz532GHz =
            "TransmitPower_20MHz_5.32GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz55GHz =
            "TransmitPower_20MHz_5.5GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz56GHz =
            "TransmitPower_20MHz_5.6GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz537GHz =
            "TransmitPower_20MHz_5.37GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower20MHz5825GHz =
            "TransmitPower_20MHz_5.825GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz531GHz =
            "TransmitPower_40MHz_5.31GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz551GHz =
            "TransmitPower_40MHz_5.51GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz559GHz =
            "TransmitPower_40MHz_5.59GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz567GHz =
            "TransmitPower_40MHz_5.67GHz";

        public const string ColumnName11NTransmissionpower11NTransmitPower40MHz5795GHz =
            "TransmitPower_40MHz_5.795GHz";

        // Receiver Sensitivities for 11n/11ac
        public const string ReceiverSensitivity_11n_2_4GHz_20MHz = "ReceiverSensitivity_2.4GHz_20MHz";
        /// <summary>
        /// The 11n columns use the 2.4 GHz and 5 GHz bands. Only the 11ac columns use 5.5GHz, and
        /// only they include an 80MHz width.
        /// </summary>
        public const string ReceiverSensitivity_11n_2_4GHz_40MHz = "ReceiverSensitivity_2.4GHz_40MHz";
        public const string ReceiverSensitivity_11n_5GHz_20MHz = "ReceiverSensitivity_5GHz_20MHz";
        public const string ReceiverSensitivity_11n_5GHz_40MHz = "ReceiverSensitivity_5GHz_40MHz";
        public const string ReceiverSensitivity_11ac_5_5GHz_20MHz = "ReceiverSensitivity_5.5GHz_20MHz";
        public const string ReceiverSensitivity_11ac_5_5GHz_40MHz = "ReceiverSensitivity_5.5GHz_40MHz";
        public const string ReceiverSensitivity_11ac_5_5GHz_80MHz = "ReceiverSensitivity_5.5GHz_80MHz";

        /// <summary>
        /// The header text contains "&lt;=" literally. The constant names use digits such as 5320
        /// while the values use GHz notation, e.g. "5.32".
        /// </summary>
        public const string ColumnNameTransmitPower2412 = "TransmitPower<=2.412";
        public const string ColumnNameTransmitPower2442 = "TransmitPower<=2.442";
        public const string ColumnNameTransmitPower2472 = "TransmitPower<=2.472";
        public const string ColumnNameTransmitPower5320 = "TransmitPower<=5.32";
        public const string ColumnNameTransmitPower5600 = "TransmitPower<=5.6";
        public const string ColumnNameTransmitPower5700 = "TransmitPower<=5.7";
        public const string ColumnNameTransmitPower5825 = "TransmitPower<=5.825";

        // Receiver Sensitivities for 11a/b/g
        public const string ColumnNameRecieverSensitivity = "ReceiverSensitivity";

        #endregion

        #region Wlan Standards

        /// <summary>
        /// Short standard tokens as they appear in the CSV data. 11n has a single token here, and
        /// 11b has no counterpart in IeeeStandards.
        /// </summary>
        public const string WlanStandard11A = "11a";
        public const string WlanStandard11B = "11b";
        public const string WlanStandard11G = "11g";
        public const string WlanStandard11N = "11n";
        public const string WlanStandard11Ac = "11ac";
        #endregion

        #region Wlan Devices

        /// <summary>
        /// Each device group string joins two device numbers, e.g. "760720" for W760 with W720.
        /// "1788" stands alone.
        /// </summary>
        public const string WlanDevice760720 = "760720";
        public const string WlanDevice770730 = "770730";
        public const string WlanDevice780740 = "780740";
        public const string WlanDevice1788 = "1788";

        #endregion

        #region Device Ids

        /// <summary>
        /// Two-digit device IDs. Formatting WlanStandardFileName with DeviceId760 and
        /// WlanStandard11N gives "WlanCardDataRate7611n".
        /// </summary>
        public const string DeviceId720 = "72";
        public const string DeviceId730 = "73";
        public const string DeviceId740 = "74";
        public const string DeviceId760 = "76";
        public const string DeviceId770 = "77";
        public const string DeviceId780 = "78";

        #endregion

        /// <summary>
        ///     Arguments Device-Id and WlanStandard
        /// </summary>
        public const string WlanStandardFileName = "WlanCardDataRate{0}{1}";
    }
}

/*
 * Turns a WLAN selection (IEEE standard string, channel-width resource key and frequency) into the
 * name of the data column holding its receiver sensitivity, transmit power or data transfer rate.
 * Two lookup tables are built on first access through their properties and then kept in static
 * fields for the life of the process. One is a dictionary keyed by standard, width and frequency
 * band. The other is a sorted list of transmit power entries, each carrying a frequency and a
 * comparison predicate. The three public Get methods are the entry points: receiver sensitivity
 * and data rate fall back to generic column names when nothing matches, while transmit power
 * throws. The properties return the stored instances themselves, so a change a caller makes to
 * them is seen by every later lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;

namespace Cyravex.SelectionTool.Platform.Product
{
    /// <summary>
    /// Holds no state apart from the two cached tables. Every public method reads the tables only
    /// through their properties, so the first call to any of them triggers the build.
    /// </summary>
    public static class IWlanDataHelper
    {
        /// <summary>
        /// Cache behind SensitivityMapping; it is null until the first read of that property and
        /// then holds the 16-entry dictionary.
        /// </summary>
        private static Dictionary<IWlanReceiverSensitivityColumnSearchObject, string> _sensitivityMapping;
        /// <summary>
        /// Cache behind TransmitPowerConfigurations; it is null until the first read and then holds
        /// the sorted list of transmit power entries.
        /// </summary>
        private static List<TransmitPowerConfiguration> _transmitPowerConfigurations;

        /// <summary>
        /// Callers receive the shared cached dictionary itself, not a copy made for them.
        /// </summary>
        public static Dictionary<IWlanReceiverSensitivityColumnSearchObject, string> SensitivityMapping
        {
            get
            {
                // The null check means the table is built on first use only; later reads return
                // the same dictionary instance.
                if (_sensitivityMapping == null)
                {
                    _sensitivityMapping = GenerateSensitivityMappings();
                }

                return _sensitivityMapping;
            }
        }

        /// <summary>
        /// Like SensitivityMapping, this hands out the single cached list that every lookup uses.
        /// </summary>
        public static List<TransmitPowerConfiguration> TransmitPowerConfigurations
        {
            get
            {
                // GenerateTransmitMapping, including its sort, runs once here and the resulting
                // list is reused afterwards.
                if (_transmitPowerConfigurations == null)
                {
                    _transmitPowerConfigurations = GenerateTransmitMapping();
                }

                return _transmitPowerConfigurations;
            }
        }


        /// <summary>
        /// Builds the receiver sensitivity lookup, where each key combines a standard, a
        /// channel-width resource key and a frequency band, and each value is a column name. All
        /// keys must be distinct under the key type's equality, because Dictionary.Add throws
        /// ArgumentException on a duplicate, and that exception would surface from the first read
        /// of SensitivityMapping.
        /// </summary>
        private static Dictionary<IWlanReceiverSensitivityColumnSearchObject, string> GenerateSensitivityMappings()
        {
            var mapping = new Dictionary<IWlanReceiverSensitivityColumnSearchObject, string>();

            // 802.11na covers both bands with 20MHz, 40MHzMinus and 40MHzPlus. The Minus and Plus
            // widths are separate keys.
            var case1 = new IWlanReceiverSensitivityColumnSearchObject("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", FrequencyRange._2_4GHz);
            var case2 = new IWlanReceiverSensitivityColumnSearchObject("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", FrequencyRange._5GHz);
            var case3 = new IWlanReceiverSensitivityColumnSearchObject("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", FrequencyRange._2_4GHz);
            var case4 = new IWlanReceiverSensitivityColumnSearchObject("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", FrequencyRange._2_4GHz);
            var case5 = new IWlanReceiverSensitivityColumnSearchObject("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", FrequencyRange._5GHz);
            var case6 = new IWlanReceiverSensitivityColumnSearchObject("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", FrequencyRange._5GHz);

            // 802.11ng has the same six combinations as 802.11na and maps to the same columns, so
            // the two standards differ only in the key.
            var case7 = new IWlanReceiverSensitivityColumnSearchObject("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", FrequencyRange._2_4GHz);
            var case8 = new IWlanReceiverSensitivityColumnSearchObject("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", FrequencyRange._5GHz);
            var case9 = new IWlanReceiverSensitivityColumnSearchObject("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", FrequencyRange._2_4GHz);
            var case10 = new IWlanReceiverSensitivityColumnSearchObject("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", FrequencyRange._2_4GHz);
            var case11 = new IWlanReceiverSensitivityColumnSearchObject("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", FrequencyRange._5GHz);
            var case12 = new IWlanReceiverSensitivityColumnSearchObject("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", FrequencyRange._5GHz);

            // 802.11ac is listed only for the _5GHz range, so an 802.11ac request below 5000 finds
            // no key and gets the generic column. 80MHz appears only in this group.
            var case13 = new IWlanReceiverSensitivityColumnSearchObject("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", FrequencyRange._5GHz);
            var case14 = new IWlanReceiverSensitivityColumnSearchObject("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", FrequencyRange._5GHz);
            var case15 = new IWlanReceiverSensitivityColumnSearchObject("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", FrequencyRange._5GHz);
            var case16 = new IWlanReceiverSensitivityColumnSearchObject("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.80MHz", FrequencyRange._5GHz);


            mapping.Add(case1, "ReceiverSensitivity_2.4GHz_20MHz");
            mapping.Add(case2, "ReceiverSensitivity_5GHz_20MHz");
            // The Minus and Plus variants of a 40MHz width collapse onto one column, e.g. case3
            // and case4 both give ReceiverSensitivity_2.4GHz_40MHz.
            mapping.Add(case3, "ReceiverSensitivity_2.4GHz_40MHz");
            mapping.Add(case4, "ReceiverSensitivity_2.4GHz_40MHz");
            mapping.Add(case5, "ReceiverSensitivity_5GHz_40MHz");
            mapping.Add(case6, "ReceiverSensitivity_5GHz_40MHz");
            mapping.Add(case7, "ReceiverSensitivity_2.4GHz_20MHz");
            mapping.Add(case8, "ReceiverSensitivity_5GHz_20MHz");
            mapping.Add(case9, "ReceiverSensitivity_2.4GHz_40MHz");
            mapping.Add(case10, "ReceiverSensitivity_2.4GHz_40MHz");
            mapping.Add(case11, "ReceiverSensitivity_5GHz_40MHz");
            mapping.Add(case12, "ReceiverSensitivity_5GHz_40MHz");
            // 802.11ac values use their own 5.5GHz family of column names, even though their keys
            // use the same _5GHz range as 802.11na and 802.11ng.
            mapping.Add(case13, "ReceiverSensitivity_5.5GHz_20MHz");
            mapping.Add(case14, "ReceiverSensitivity_5.5GHz_40MHz");
            mapping.Add(case15, "ReceiverSensitivity_5.5GHz_40MHz");
            mapping.Add(case16, "ReceiverSensitivity_5.5GHz_80MHz");

            return mapping;
        }

        /// <summary>
        /// Builds the transmit power entries, each recording a standard, a channel-width key, a
        /// frequency, the TransmitPowerColumnFormatters method for that standard family and a
        /// comparison predicate. The width key is empty for 802.11a and 802.11g. 802.11ac entries
        /// get Gteq and all others get Lteq, which pairs with LastOrDefault versus FirstOrDefault
        /// in GetTransmitPowerColumnName.
        /// </summary>
        private static List<TransmitPowerConfiguration> GenerateTransmitMapping()
        {
            // True when the second argument is at least the first, e.g. Gteq(5500, 5600) is true
            // and Gteq(5745, 5600) is false.
            bool Gteq(long configFrequency, long frequency) => frequency >= configFrequency;

            // True when the second argument is at most the first, e.g. Lteq(2442, 2437) is true
            // and Lteq(2412, 2437) is false. Both local functions are handed to the entries as
            // delegates, so changing either one changes every entry that uses it.
            bool Lteq(long configFrequency, long frequency) => frequency <= configFrequency;

            // The order written here does not decide lookup order, because the list is sorted
            // afterwards; for example, the 5600 entry comes before 5370 for 802.11na 20MHz. The
            // 802.11a and 802.11g groups use an empty width string, so a caller must pass exactly
            // "" for those standards, since null does not equal it.
            var mapping = new List<TransmitPowerConfiguration>
            {
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5180, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5500, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5745, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5180, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5500, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5745, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5180, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5500, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5745, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.80MHz", 5180, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.80MHz", 5500, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),
                new TransmitPowerConfiguration("802.11ac", "WlanDistanceCalculator.Settings.ChannelWidth.80MHz", 5745, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11ac, Gteq),

                new TransmitPowerConfiguration("802.11g", "", 2412, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11g", "", 2442, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11g", "", 2472, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11g", "", 5320, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11g", "", 5600, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11g", "", 5700, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11g", "", 5825, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),

                new TransmitPowerConfiguration("802.11a", "", 2412, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11a", "", 2442, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11a", "", 2472, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11a", "", 5320, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11a", "", 5600, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11a", "", 5700, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),
                new TransmitPowerConfiguration("802.11a", "", 5825, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11a, Lteq),

                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 2412, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 2442, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 2472, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 2422, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 2447, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 2462, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 2422, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 2447, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 2462, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5320, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5500, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5600, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5370, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5825, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5310, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5510, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5590, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5670, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5795, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5310, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5510, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5590, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5670, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11na", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5795, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),

                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 2412, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 2442, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 2472, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 2422, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 2447, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 2462, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 2422, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 2447, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 2462, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5320, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5500, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5600, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5370, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.20MHz", 5825, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5310, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5510, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5590, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5670, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus", 5795, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5310, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5510, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5590, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5670, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq),
                new TransmitPowerConfiguration("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5795, TransmitPowerColumnFormatters.BuildTransmitPowerColumnNameFor11n, Lteq)
            };

            // List.Sort without a comparer uses the element type's default comparison, so
            // TransmitPowerConfiguration has to be comparable, or Sort throws
            // InvalidOperationException on the first access to the property. The resulting order
            // is what FirstOrDefault and LastOrDefault walk when several entries match.
            mapping.Sort();
            return mapping;
        }


        /// <summary>
        /// Only the band of the frequency matters here, not the exact channel. Example: 802.11ng,
        /// 40MHzPlus and 2437 give the 2.4 GHz range, match case10 and return
        /// ReceiverSensitivity_2.4GHz_40MHz.
        /// </summary>
        public static string GetReceiverSensitivityColumnName(string iEeeStandard, string channelWidth, long frequency)
        {
            // Anything below 5000 counts as the 2.4 GHz range, and 5000 or above counts as 5 GHz.
            // Zero or negative values also land in the 2.4 GHz range.
            var frequencyType = frequency < 5000 ? FrequencyRange._2_4GHz : FrequencyRange._5GHz;
            // A new key is built on every call, so the lookup succeeds only through the key type's
            // Equals and GetHashCode, not by reference.
            var key = new IWlanReceiverSensitivityColumnSearchObject(iEeeStandard, channelWidth, frequencyType);
            if (SensitivityMapping.TryGetValue(key, out var columnName)) return columnName;

            // Unknown combinations, such as 802.11ac below 5000 or a width missing from the table,
            // fall back to this generic column instead of failing.
            return "ReceiverSensitivity";
        }

        /// <summary>
        /// Filters the sorted entries on exact standard and width strings plus each entry's
        /// IsFrequency test, then reads ColumnName from the chosen entry.
        /// </summary>
        public static string GetTransmitPowerColumnName(string iEeStandard, string channelWidth, long frequency)
        {
            TransmitPowerConfiguration configuration;

            // String == is an ordinal, case-sensitive comparison, so only the exact text
            // "802.11ac" takes the last-match path.
            if (iEeStandard == "802.11ac")
            {
                // With Gteq, several lower thresholds can accept the same request, e.g. both 5180
                // and 5500 pass Gteq for 5600. Taking the last match in sorted order decides
                // between them.
                configuration =
                    TransmitPowerConfigurations.LastOrDefault(
                        config => config.IeeeStandard == iEeStandard && config.ChannelWidth == channelWidth && config.IsFrequency(frequency));
            }
            else
            {
                // With Lteq, several higher thresholds can accept the same request, e.g. both 2442
                // and 2472 pass Lteq for 2437. The first match in sorted order is used.
                configuration =
                    TransmitPowerConfigurations.FirstOrDefault(
                        config => config.IeeeStandard == iEeStandard && config.ChannelWidth == channelWidth && config.IsFrequency(frequency));
            }

            if (configuration != null) return configuration.ColumnName;

            // Unlike the receiver sensitivity lookup, there is no fallback here. An unmatched
            // standard, width or frequency raises InvalidOperationException naming all three
            // inputs, so callers must handle or avoid that case.
            throw new InvalidOperationException("TransmitPowerColumnName can not be found for ieeeStandard " + iEeStandard + " frequency " + frequency + " channelWidth " + channelWidth);
        }

        /// <summary>
        /// guardInterval is used only on the 11N and 11Ac paths, where it is passed on unchanged,
        /// including when it is null.
        /// </summary>
        public static string GetDataTransferRateColumnName(string iEeeStandard, string channelWidth, int? guardInterval)
        {
            // This default is returned when neither IsStandard11N nor IsStandard11Ac accepts the
            // standard.
            var columnName = "DataTransferRate";
            if (CsvResourceConstants.IeeeStandards.IsStandard11N(iEeeStandard)) columnName = CsvHelper.GetDataTransferRateColumnName11N(channelWidth, guardInterval);
            // This check runs after the 11N check, so if both predicates accepted a standard, this
            // assignment would replace the first. Both branches call the same CsvHelper method
            // with the same arguments.
            if (CsvResourceConstants.IeeeStandards.IsStandard11Ac(iEeeStandard)) columnName = CsvHelper.GetDataTransferRateColumnName11N(channelWidth, guardInterval);
            return columnName;
        }
    }
}

/*
 * Turns transmit power settings into the column name used for each IEEE standard. Channel-width
 * keys are converted to a number of MHz, and the frequency, given in MHz, is written in GHz.
 */
using System;
using System.Globalization;

namespace Cyravex.SelectionTool.Platform.Product
{
    internal static class TransmitPowerColumnFormatters
    {
        /// <summary>
        /// Both 40 MHz variants map to 40. Any other key, including null, throws
        /// NotSupportedException.
        /// </summary>
        public static int GetNumericChannelWidth(string channelWidth)
        {
            switch (channelWidth)
            {
                case "WlanDistanceCalculator.Settings.ChannelWidth.20MHz":
                    {
                        return 20;
                    }
                case "WlanDistanceCalculator.Settings.ChannelWidth.40MHzMinus":
                    {
                        return 40;
                    }
                case "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus":
                    {
                        return 40;
                    }
                case "WlanDistanceCalculator.Settings.ChannelWidth.80MHz":
                    {
                        return 80;
                    }

                default: throw new NotSupportedException($"Channel Width: {channelWidth} is currently not supported");
            }
        }

        public static string BuildTransmitPowerColumnNameFor11ac(TransmitPowerConfiguration config)
        {
            var channelWidth = GetNumericChannelWidth(config.ChannelWidth);
            // The comma just before the decimal point divides the value by 1000, so 5500 becomes
            // "5.5" and 2412 becomes "2.412". The fixed en-US culture keeps "." as the separator
            // whatever the current culture is.
            var frequencyString = config.Frequency.ToString("0,.###", new CultureInfo("en-US", false));

            // For example, an 80 MHz key at 5500 gives "TransmitPower_80MHz_5.5 GHz", with a space
            // before GHz.
            return $"TransmitPower_{channelWidth}" + "MHz" +
                   $"_{frequencyString}" + " GHz";
        }

        public static string BuildTransmitPowerColumnNameFor11n(TransmitPowerConfiguration config)
        {
            // The suffix is added only above 5000, with no space. So 2400 gives
            // "TransmitPower_20MHz_2.4", while 5500 gives "TransmitPower_20MHz_5.5GHz".
            var frequencyType = config.Frequency > 5000 ? "GHz" : "";
            var channelWidth = GetNumericChannelWidth(config.ChannelWidth);
            var frequencyString = config.Frequency.ToString("0,.###", new CultureInfo("en-US", false));

            return $"TransmitPower_" +
                $"{channelWidth}MHz_" +
                $"{frequencyString}{frequencyType}";
        }

        public static string BuildTransmitPowerColumnNameFor11a(TransmitPowerConfiguration config)
        {
            // The channel width is never read, so any value is accepted. For example, 5500 gives
            // "TransmitPower<=5.5".
            var frequencyString = config.Frequency.ToString("0,.###", new CultureInfo("en-US", false));

            return "TransmitPower<=" +
                $"{frequencyString}";
        }
    }
}

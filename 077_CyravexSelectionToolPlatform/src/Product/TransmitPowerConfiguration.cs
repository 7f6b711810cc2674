/*
 * Describes one transmit power setting: a standard, a channel width and a frequency. The caller
 * supplies the strategy that names its column and the rule that matches frequencies. Sorting uses
 * frequency only, while equality also takes the standard and the width into account.
 */
using System;

namespace Cyravex.SelectionTool.Platform.Product
{
    public class TransmitPowerConfiguration : IComparable<TransmitPowerConfiguration>
    {
        private readonly Func<TransmitPowerConfiguration, string> _columnFormatter;
        private readonly Func<long, long, bool> _frequencyCompare;

        public TransmitPowerConfiguration(string iEeeStandard, string channelWidth,
            long frequency, Func<TransmitPowerConfiguration, string> columnFormatter, Func<long, long, bool> frequencyCompare)
        {
            IeeeStandard = iEeeStandard;
            ChannelWidth = channelWidth;
            Frequency = frequency;
            _columnFormatter = columnFormatter;
            _frequencyCompare = frequencyCompare;
        }

        public string IeeeStandard { get; }

        public string ChannelWidth { get; }

        public long Frequency { get; }

        /// <summary>
        /// Calls the formatter again on every access, passing this instance.
        /// </summary>
        public string ColumnName => _columnFormatter(this);

        /// <summary>
        /// The stored frequency is passed to the injected comparer as its first argument and the
        /// queried one as its second.
        /// </summary>
        public bool IsFrequency(long frequency)
        {
            return _frequencyCompare(Frequency, frequency);
        }

        /// <summary>
        /// The formatter and the comparer are ignored, so two instances built with different
        /// delegates can still be equal. A null IeeeStandard or ChannelWidth throws here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is not TransmitPowerConfiguration otherConfig)
            {
                return false;
            }

            if (IeeeStandard.Equals(otherConfig.IeeeStandard)
                && ChannelWidth.Equals(otherConfig.ChannelWidth)
                )
            {
                return Frequency.Equals(otherConfig.Frequency);
            }
            return false;
        }

        /// <summary>
        /// Uses the same three fields as Equals, so equal instances produce equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return IeeeStandard.GetHashCode() * 17
                + ChannelWidth.GetHashCode() * 23
                + Frequency.GetHashCode();
        }

        /// <summary>
        /// Configurations with the same frequency compare as 0 even when Equals is false. A null
        /// argument throws.
        /// </summary>
        public int CompareTo(TransmitPowerConfiguration other)
        {
            return Frequency.CompareTo(other.Frequency);
        }
    }
}

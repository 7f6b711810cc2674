/*
 * Holds the three values used to look up a WLAN receiver sensitivity column: an IEEE standard, a
 * channel width and a frequency range.
 */
using Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator;

namespace Cyravex.SelectionTool.Platform.Product
{
    /// <summary>
    /// Represents the structure to search for the WLAN Receiver Sensitivity Column
    /// </summary>
    public struct IWlanReceiverSensitivityColumnSearchObject
    {
        /// <summary>
        /// Each value is set once here and cannot change afterwards, because the properties have no
        /// setters.
        /// </summary>
        public IWlanReceiverSensitivityColumnSearchObject(string iEeeStandard, string channelWidth, FrequencyRange frequencyRange)
        {
            IeeeStandard = iEeeStandard;
            ChannelWidth = channelWidth;
            FrequencyRange = frequencyRange;
        }

        string IeeeStandard { get; }

        string ChannelWidth { get; }

        FrequencyRange FrequencyRange { get; }

    }
}
